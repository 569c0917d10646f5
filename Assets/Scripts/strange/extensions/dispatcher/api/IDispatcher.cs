namespace strange.extensions.dispatcher.api
{
	/// Interface required to implement all typed event dispatchers.
	public interface IDispatcher
	{

		/// Dispatch the specified eventType.
		/// This eventType may be an object or a value. 
		void Dispatch(object eventType);

		/// Dispatch the specified eventType, passing parameters.
		/// This eventType may be an object or a value. 
		void Dispatch(object eventType, object data);
	}
}
