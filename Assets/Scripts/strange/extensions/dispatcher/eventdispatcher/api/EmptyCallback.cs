namespace strange.extensions.dispatcher.eventdispatcher.api
{
	/// Callback that takes no arguments.
	public delegate void EmptyCallback();
}
