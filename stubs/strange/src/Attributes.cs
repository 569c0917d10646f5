// Replacement of the IoC framework's attributes, for running the game's scripts outside the engine.
using System;
using strange.extensions.injector.api;

/// Marks a property to be filled by the injector; a name picks a named binding.
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
	public InjectAttribute() {}
	public InjectAttribute(object name) { this.name = name; }
	public object name { get; }
}

/// Marks a method to be called after all of an object's injections.
[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute {}

/// Binds the marked class as a singleton of the given interface when its namespace is scanned.
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class ImplementsAttribute : Attribute
{
	public ImplementsAttribute(Type defaultInterface, InjectionBindingScope scope = InjectionBindingScope.SINGLE_CONTEXT)
	{
		this.defaultInterface = defaultInterface;
		this.scope = scope;
	}
	public Type defaultInterface { get; }
	public InjectionBindingScope scope { get; }
}
