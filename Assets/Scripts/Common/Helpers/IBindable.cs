namespace Assets.Scripts.Common.Helpers
{
	/// <summary>
	/// A component that GameObjectHelper.BindInstances binds in its context as a value of its own type.
	/// </summary>
	public interface IBindable
	{
	}
}
