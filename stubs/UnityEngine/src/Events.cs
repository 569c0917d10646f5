// Stand-in for the engine's UnityEvent and UnityAction, for running the scripts outside the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);
		/// <summary>
		/// Unlike Unity, this stub has no persistent listeners set in the Inspector; only listeners
		/// added by AddListener run.
		/// </summary>
		public void Invoke()
		{
			foreach (UnityAction l in listeners.ToArray()) l();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0);
		}
	}
}
