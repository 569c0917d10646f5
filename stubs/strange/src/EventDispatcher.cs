// Replacement of the IoC framework's event dispatcher, for running the game's scripts outside the engine.
using System.Collections.Generic;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public interface IEventDispatcher : IDispatcher
	{
		void AddListener(object evt, EventCallback callback);
		void RemoveListener(object evt, EventCallback callback);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	public class TmEvent : IEvent
	{
		public object type { get; set; }
		public IEventDispatcher target { get; set; }
		public object data { get; set; }
	}

	/// Calls the callbacks added for an event type with a TmEvent carrying the data.
	public class EventDispatcher : IEventDispatcher
	{
		readonly Dictionary<object, EventCallback> callbacks = new Dictionary<object, EventCallback>();

		public void AddListener(object evt, EventCallback callback)
		{
			callbacks.TryGetValue(evt, out var c);
			callbacks[evt] = c + callback;
		}

		public void RemoveListener(object evt, EventCallback callback)
		{
			if (callbacks.TryGetValue(evt, out var c))
				callbacks[evt] = c - callback;
		}

		public void Dispatch(object evt) => Dispatch(evt, null);

		public void Dispatch(object evt, object data)
		{
			if (callbacks.TryGetValue(evt, out var c))
				c?.Invoke(new TmEvent { type = evt, target = this, data = data });
		}
	}
}
