/* Usings */

using System;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	/// <summary>
	/// Bundles a window's GameObject with its display flags, its type and an optional close
	/// callback. All fields are public and stay writable after construction.
	/// </summary>
	public class WindowContentVO
	{
		/* Public Variables */

		public GameObject GameObject;

		public bool IsFullScreen;

		public Window Type;

		public bool Destroyable;

        /// <summary>
        /// Null unless a callback is passed to the constructor.
        /// </summary>
        public UnityAction OnWindowClosed;

		/* Constructor */

		public WindowContentVO(GameObject GameObject, bool IsFullScreen, Window Type, bool Destroyable = false, UnityAction onWindowClosed = null)
		{
			this.GameObject = GameObject;
			this.IsFullScreen = IsFullScreen;
			this.Type = Type;
			this.Destroyable = Destroyable;
            this.OnWindowClosed = onWindowClosed;
		}
	}
}
