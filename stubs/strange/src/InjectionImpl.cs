// Replacement of the IoC framework's injector and injection binders, for running the game's scripts outside the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;
using strange.framework.api;

namespace strange.extensions.injector
{
	/// The [Inject] properties and [PostConstruct] methods (base class first) of a type.
	internal class InjectionInfo
	{
		const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, InjectionInfo> cache = new Dictionary<Type, InjectionInfo>();
		public readonly List<(PropertyInfo property, object name)> properties = new List<(PropertyInfo, object)>();
		public readonly List<MethodInfo> postConstructs = new List<MethodInfo>();

		public static InjectionInfo Of(Type type)
		{
			if (!cache.TryGetValue(type, out var info))
				cache[type] = info = new InjectionInfo(type);
			return info;
		}

		InjectionInfo(Type type)
		{
			// An override is taken once, where it is most derived.
			var seen = new HashSet<MethodInfo>();
			for (var t = type; t != null; t = t.BaseType)
			{
				foreach (var p in t.GetProperties(Flags))
					if (seen.Add((p.GetMethod ?? p.SetMethod).GetBaseDefinition()) && p.GetCustomAttribute<InjectAttribute>(true) is InjectAttribute a)
						properties.Add((p, a.name));
				foreach (var m in t.GetMethods(Flags).Reverse())
					if (seen.Add(m.GetBaseDefinition()) && m.IsDefined(typeof(PostConstructAttribute), true))
						postConstructs.Insert(0, m);
			}
		}
	}
}

namespace strange.extensions.injector.impl
{
	public class InjectionException : Exception
	{
		/// <summary>
		/// This stub's exception carries only a message, unlike StrangeIoC's InjectionException,
		/// which also takes and exposes an InjectionExceptionType.
		/// </summary>
		public InjectionException(string message) : base(message) {}
	}

	public class InjectionBinding : IInjectionBinding
	{
		internal readonly InjectionBinder binder;
		internal Type concrete;
		internal object instance;

		public InjectionBinding(InjectionBinder binder, Type key)
		{
			this.binder = binder;
			this.key = concrete = key;
		}

		public object key { get; }
		public object name { get; private set; }
		public object value => type == InjectionBindingType.VALUE ? instance : concrete;
		public InjectionBindingType type { get; private set; }
		public bool isCrossContext { get; private set; }

		public IInjectionBinding To<T>() { concrete = typeof(T); return this; }
		public IInjectionBinding To(object value) => ToValue(value);
		public IInjectionBinding ToValue(object value) { instance = value; type = InjectionBindingType.VALUE; return this; }
		public IInjectionBinding ToSingleton() { type = InjectionBindingType.SINGLETON; return this; }
		public IInjectionBinding ToName(object name) { this.name = name; return this; }

		public IInjectionBinding CrossContext()
		{
			if (!isCrossContext && binder is ICrossContextInjectionBinder cross && cross.CrossContextBinder is InjectionBinder shared)
			{
				isCrossContext = true;
				binder.bindings.Remove(this);
				binder.Unbind((Type)key, name);
				shared.bindings.Add(this);
			}
			return this;
		}

		/// Created and injected by the binder it was made in, so a cross-context singleton is the same everywhere.
		internal object Get()
		{
			if (type == InjectionBindingType.VALUE || instance != null)
				return instance;
			var o = binder.Create(concrete);
			if (type == InjectionBindingType.SINGLETON)
				instance = o;
			return binder.injector.Inject(o);
		}
	}

	public class InjectionBinder : IInjectionBinder
	{
		internal readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

		public InjectionBinder() { injector = new Injector(this); }

		public IInjector injector { get; }

		public IInjectionBinding Bind<T>() => Bind(typeof(T));

		public IInjectionBinding Bind(Type key)
		{
			var b = new InjectionBinding(this, key);
			bindings.Add(b);
			return b;
		}

		public void Unbind<T>() => Unbind(typeof(T));
		public void Unbind(Type key, object name = null) => bindings.RemoveAll(b => (Type)b.key == key && Equals(b.name, name));

		/// The newest binding of the key and name.
		public virtual IInjectionBinding GetBinding(Type key, object name = null) =>
			bindings.FindLast(b => (Type)b.key == key && Equals(b.name, name));

		public T GetInstance<T>() => (T)GetInstance(typeof(T), null);
		public T GetInstance<T>(object name) => (T)GetInstance(typeof(T), name);
		public object GetInstance(Type key) => GetInstance(key, null);

		public object GetInstance(Type key, object name)
		{
			var binding = GetBinding(key, name) ?? throw new InjectionException("No binding for " + key + (name == null ? "" : " named " + name));
			return injector.Instantiate(binding);
		}

		public IEnumerable<IBinding> GetAllBindingsOf<T>() =>
			Visible().Where(b => GetBinding((Type)b.key, b.name) == b && typeof(T).IsAssignableFrom(b.instance?.GetType() ?? b.concrete));

		protected virtual IEnumerable<InjectionBinding> Visible() => bindings;

		/// A new object of the type, through its shortest public constructor with the arguments resolved by type.
		internal object Create(Type type)
		{
			if (type.IsAbstract)
				throw new InjectionException("Cannot create " + type + ": bind it To a concrete type or value");
			var ctor = type.GetConstructors().OrderBy(c => c.GetParameters().Length).FirstOrDefault();
			if (ctor == null)
				return Activator.CreateInstance(type, true);
			var args = ctor.GetParameters().Select(p => GetInstance(p.ParameterType)).ToArray();
			return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	/// A context's binder: its own bindings first, then the cross-context ones shared by all contexts.
	public class CrossContextInjectionBinder : InjectionBinder, ICrossContextInjectionBinder
	{
		public IInjectionBinder CrossContextBinder { get; set; }

		public override IInjectionBinding GetBinding(Type key, object name = null) =>
			base.GetBinding(key, name) ?? CrossContextBinder?.GetBinding(key, name);

		protected override IEnumerable<InjectionBinding> Visible() =>
			CrossContextBinder is InjectionBinder shared ? bindings.Concat(shared.bindings) : bindings;
	}

	public class Injector : IInjector
	{
		public Injector(IInjectionBinder binder) { this.binder = binder; }

		public IInjectionBinder binder { get; }

		public object Instantiate(IInjectionBinding binding) => ((InjectionBinding)binding).Get();

		public object Inject(object target) => Inject(target, null);
		/// <summary>
		/// The flag is ignored in this stub, so no constructor injection is ever tried here; in
		/// StrangeIoC a true flag makes the injector first build the object through its
		/// constructor, then fill its properties.
		/// </summary>
		public object Inject(object target, bool attemptConstructorInjection) => Inject(target, null);

		/// Unnamed properties whose type is a key of args take that value instead of a binding.
		public object Inject(object target, IDictionary<Type, object> args)
		{
			var info = InjectionInfo.Of(target.GetType());
			foreach (var (p, name) in info.properties)
				try
				{
					p.SetValue(target, name == null && args != null && args.TryGetValue(p.PropertyType, out var arg) ? arg : binder.GetInstance(p.PropertyType, name));
				}
				catch (InjectionException e)
				{
					throw new InjectionException(e.Message + ", for " + target.GetType() + "." + p.Name);
				}
			foreach (var m in info.postConstructs)
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return target;
		}
	}
}
