namespace strange.extensions.dispatcher.eventdispatcher.api
{
	/// Callback that receives the dispatched event.
	public delegate void EventCallback(IEvent payload);
}
