// Replacement of the IoC framework's commands and signal command binder, for running the game's scripts outside the engine.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
	public interface ICommandBinding
	{
		/// Adds a command to run on each dispatch, after those added before.
		ICommandBinding To<T>();
		/// Each command starts when the previous one is done; a failed one ends the sequence.
		ICommandBinding InSequence();
		/// The binding is removed at its first dispatch.
		ICommandBinding Once();
	}

	public interface ICommandBinder
	{
		/// A new binding of the signal, replacing any earlier one in this binder.
		ICommandBinding Bind<T>();
		/// The signal's binding in this binder, or null.
		ICommandBinding GetBinding<T>();
	}
}

namespace strange.extensions.command.impl
{
	/// A unit of work made, injected (with the dispatching signal's arguments by type) and executed on a dispatch.
	public abstract class Command
	{
		internal Action<Command> done;
		bool executing;

		public bool retain { get; private set; }
		public bool failed { get; private set; }

		public abstract void Execute();

		/// Keeps the command going after Execute returns, until Release or Fail.
		public void Retain() => retain = true;

		public void Release()
		{
			retain = false;
			if (!executing)
				Finish();
		}

		public void Fail()
		{
			failed = true;
			Release();
		}

		internal void Run()
		{
			executing = true;
			Execute();
			executing = false;
			if (!retain)
				Finish();
		}

		void Finish()
		{
			var d = done;
			done = null;
			d?.Invoke(this);
		}
	}

	public class CommandBinding : ICommandBinding
	{
		internal readonly List<Type> commands = new List<Type>();
		internal bool sequence, once;

		public ICommandBinding To<T>() { commands.Add(typeof(T)); return this; }
		public ICommandBinding InSequence() { sequence = true; return this; }
		public ICommandBinding Once() { once = true; return this; }
	}

	/// Runs the commands bound to a signal when it is dispatched. A signal not yet bound for injection is bound as a singleton.
	public class SignalCommandBinder : ICommandBinder
	{
		readonly IInjectionBinder injectionBinder;
		readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();
		readonly HashSet<BaseSignal> hooked = new HashSet<BaseSignal>();

		public SignalCommandBinder(IInjectionBinder injectionBinder) { this.injectionBinder = injectionBinder; }

		public ICommandBinding Bind<T>()
		{
			var key = typeof(T);
			if (injectionBinder.GetBinding(key) == null)
				injectionBinder.Bind(key).ToSingleton();
			var signal = (BaseSignal)injectionBinder.GetInstance(key);
			if (hooked.Add(signal))
				signal.AddHook(args => OnDispatch(key, signal, args));
			return bindings[key] = new CommandBinding();
		}

		public ICommandBinding GetBinding<T>() => bindings.TryGetValue(typeof(T), out var b) ? b : null;

		void OnDispatch(Type key, BaseSignal signal, object[] args)
		{
			if (!bindings.TryGetValue(key, out var binding))
				return;
			if (binding.once)
				bindings.Remove(key);
			var values = new Dictionary<Type, object>();
			var types = signal.ParameterTypes;
			for (int i = 0; i < types.Length; i++)
				values.TryAdd(types[i], args[i]);
			Next(binding, values, 0);
		}

		void Next(CommandBinding binding, Dictionary<Type, object> args, int index)
		{
			for (int i = index; i < binding.commands.Count; i++)
			{
				var command = (Command)Activator.CreateInstance(binding.commands[i], true);
				((Injector)injectionBinder.injector).Inject(command, args);
				if (binding.sequence)
				{
					int next = i + 1;
					command.done = c => { if (!c.failed) Next(binding, args, next); };
					command.Run();
					return;
				}
				command.Run();
			}
		}
	}
}
