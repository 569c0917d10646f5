// Replacement of the IoC framework's signals, for running the game's scripts outside the engine.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	/// Listeners in the order added, each once; a dispatch calls those present when it starts.
	public abstract class BaseSignal
	{
		internal delegate void Hook(object[] args);

		readonly List<(Delegate listener, bool once)> listeners = new List<(Delegate, bool)>();

		/// The type arguments of the Signal<...> the signal derives from.
		internal Type[] ParameterTypes
		{
			get
			{
				var t = GetType();
				while (!t.BaseType.IsGenericType || t.BaseType.GetGenericTypeDefinition() != typeof(BaseSignal<>))
					t = t.BaseType;
				return t.GetGenericArguments();
			}
		}

		protected void Add(Delegate listener, bool once)
		{
			if (!listeners.Exists(l => l.listener.Equals(listener)))
				listeners.Add((listener, once));
		}

		protected void Remove(Delegate listener) => listeners.RemoveAll(l => l.listener.Equals(listener));

		/// Called with the arguments on each dispatch, in turn with the listeners.
		internal void AddHook(Hook hook) => listeners.Add((hook, false));

		protected void Fire(params object[] args)
		{
			foreach (var l in listeners.ToArray())
			{
				if (l.once && !listeners.Remove(l))
					continue;
				if (l.listener is Hook hook)
					hook(args);
				else
					Call(l.listener, args);
			}
		}

		protected abstract void Call(Delegate listener, object[] args);
	}

	public abstract class BaseSignal<TListener> : BaseSignal where TListener : Delegate
	{
		public void AddListener(TListener listener) => Add(listener, false);
		/// The listener is removed before its one call.
		public void AddOnce(TListener listener) => Add(listener, true);
		public void RemoveListener(TListener listener) => Remove(listener);
	}

	public class Signal : BaseSignal<Action>
	{
		public void Dispatch() => Fire();
		protected override void Call(Delegate l, object[] a) => ((Action)l)();
	}

	public class Signal<T> : BaseSignal<Action<T>>
	{
		public void Dispatch(T a1) => Fire(a1);
		protected override void Call(Delegate l, object[] a) => ((Action<T>)l)((T)a[0]);
	}

	public class Signal<T1, T2> : BaseSignal<Action<T1, T2>>
	{
		public void Dispatch(T1 a1, T2 a2) => Fire(a1, a2);
		protected override void Call(Delegate l, object[] a) => ((Action<T1, T2>)l)((T1)a[0], (T2)a[1]);
	}

	public class Signal<T1, T2, T3> : BaseSignal<Action<T1, T2, T3>>
	{
		public void Dispatch(T1 a1, T2 a2, T3 a3) => Fire(a1, a2, a3);
		protected override void Call(Delegate l, object[] a) => ((Action<T1, T2, T3>)l)((T1)a[0], (T2)a[1], (T3)a[2]);
	}
}
