namespace strange.extensions.dispatcher.eventdispatcher.api
{
	/// <summary>
	/// This interface is used by all EventDispatchers.
	/// Implement it to provide a common structure to your dispatched events.
	/// </summary>
	public interface IEvent
	{
		/// <summary>
		/// Describe the type of event being sent.
		/// This may be passed as an Enum, an int, a pre-instantiated Object, etc.
		/// </summary>
		object type{get;set;}

		/// <summary>
		/// The object that provided the dispatch to the local system (via Dispatch()).
		/// Note that this will always be the object that actually sent an Event, even if
		/// you use a CrossContextDispatcher.
		/// Note also teh subtle distinction between the interface 'target' and the Dispatch 'Target.' 
		/// The avoidance of the term 'target' in Event was deliberate.
		/// </summary>
		IEventDispatcher target{ get; set;}

		/// <summary>
		/// Any custom payload that should arrive with the Event. Leave null if no payload should be sent.
		/// You can provide whatever you like to the payload, including Dictionary structures, an instantiated class, whatever.
		/// BEWARE: Don't use delicate references in the payload, as it may persist. DAMHIKT.
		/// </summary>
		object data{get;set;}
		
	}
}
