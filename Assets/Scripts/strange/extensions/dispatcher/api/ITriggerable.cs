namespace strange.extensions.dispatcher.api
{
    /// Interface for items to register with an `strange.extensions.dispatcher.api.ITriggerProvider`
	/// This specifically should be implemented by `strange.extensions.mediation.api.IMediationTriggerBinder`
	public interface ITriggerable
	{
		/// Implement this method to register trigger actions with the internal binder.
		bool Trigger<T>(object data);

		/// Implement this method to register trigger actions by key to the internal binder.
		bool Trigger(object key, object data);



	}
}
