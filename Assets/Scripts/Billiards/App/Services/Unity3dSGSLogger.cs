/*
 * Sends SGS client log text to the Unity console, but only while Enabled is true.
 */
using Gamedesire.SGS.Applogic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
	public class Unity3dSGSLogger : ILoggerChannel
	{
		public Unity3dSGSLogger(bool enabled) { Enabled = enabled; }
		public bool Enabled { get; set; }
		
		public void Print(string msg)
		{
			if (Enabled)
				Debug.Log(msg);
		}
		
	}

}
