namespace Assets.Scripts.Billiards
{
	/// <summary>
	/// A view that GameObjectHelper injects when it builds the tree, before the view's own registration.
	/// </summary>
	public interface IForceInject
	{
	}
}
