/*
 * Countdown that the owner must drive by calling AdvanceTimer once per frame. Each call subtracts
 * Time.deltaTime while running. When the remaining time reaches zero the timer stops and raises
 * Finished once.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
	public class Timer  {

		private float fullTime;
		private float remainingTime;
		private bool isRunning;

		public Timer(float time) {
			this.fullTime = this.remainingTime = time;
			isRunning = false;
		}

		public bool IsRunning {
			get {
				return this.isRunning;
			}
		}

		/// <summary>
		/// Always restarts from the full time. Stop followed by Start does not resume.
		/// </summary>
		public void Start() {
			this.isRunning = true;
			this.remainingTime = this.fullTime;
		}

		public void Stop() {
			this.isRunning = false;
		}

		public event Action<Timer> Finished;

		public void AdvanceTimer() {
			if(isRunning) {
				this.remainingTime -= Time.deltaTime;
				// With 0.5 s and a deltaTime of 0.2, this leaves 0.3, then 0.1, then -0.1, so it
				// finishes on the third call and drops the overshoot.
				if(this.remainingTime <= 0) {
					// Stops before raising Finished, so a handler may call Start to loop.
					Stop();
					if(Finished != null) {
						Finished(this);
					}
				}
			}
		}
	}
}
