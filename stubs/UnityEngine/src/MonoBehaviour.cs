// Stand-in for the engine's Behaviour, MonoBehaviour and yield instructions; run by EngineLoop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[NonSerialized] internal bool enabled0 = true;
		[NonSerialized] internal bool awoken, started;

		public bool enabled
		{
			get => enabled0;
			set
			{
				if (value == enabled0) return;
				enabled0 = value;
				if (awoken && gameObject.activeInHierarchy && this is MonoBehaviour m) EngineLoop.Send(m, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled => enabled0 && gameObject != null && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
		public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutines(this, routine);
		public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, null);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.Invoke(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator routine;
		internal bool done;
		internal Coroutine(IEnumerator routine) => this.routine = routine;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
		public override bool keepWaiting => !predicate();
	}
}
