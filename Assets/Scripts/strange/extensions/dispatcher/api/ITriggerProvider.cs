namespace strange.extensions.dispatcher.api
{
    /// Provides a dispatcher with which Triggers can register
	/// items that it may service.
	/// See `strange.extensions.dispatcher.api.ITriggerable`
	/// See `strange.extensions.mediation.api.IMediationTriggerBinder`
	public interface ITriggerProvider
	{

		/// Add a trigger to the dispatcher.
		void AddTriggerable(ITriggerable target);

		/// Remove a trigger from the dispatcher.
		void RemoveTriggerable(ITriggerable target);

		/// Get the number of triggerables
		int Triggerables {get;}
	}
}
