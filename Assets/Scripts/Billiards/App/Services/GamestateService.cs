/*
 * Serves as the game-state server connection and as a message router. Handlers register one signal
 * per message id, and each incoming logic message is dispatched as its raw data string to the
 * signal registered for its id. On connect it asks the injector for every IGamestateServiceHandler
 * binding, builds an instance of each and lets it register its routes on this service. Only after
 * that does the base connect handling run.
 */
using System.Collections.Generic;
using System.Linq;
using Gamedesire.SGS.Events;
using Gamedesire.SGS.Services;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services
{
	public class GamestateService: SgsService, IMessageHandler
	{
		/// <summary>
		/// Holds one signal per id. A later registration replaces the earlier one, and messages
		/// with no entry are ignored.
		/// </summary>
		private Dictionary<string, Signal<string>> messageHandlers = new Dictionary<string, Signal<string>>();

		[Inject]
		public IInjector Injector { get; set; }

		public GamestateService()
		{
		}

		public void AddMessageHandler(string messageId, Signal<string> handlingSignal)
		{
			this.messageHandlers[messageId] = handlingSignal;
		}

		public void RemoveMessageHandler(string messageId)
		{
			if (this.messageHandlers.ContainsKey(messageId))
			{
				this.messageHandlers.Remove(messageId);
			}
		}


		protected override void HandleOnLogicMessageRecived(object sender, LogicMsgArgs e)
		{
			// Base processing runs first, then the routed dispatch.
			base.HandleOnLogicMessageRecived(sender, e);

			string msgId = e.MessageId;

			Signal<string> handlerSignal;

			if(this.messageHandlers.TryGetValue(msgId, out handlerSignal))
			{
				handlerSignal.Dispatch(e.Data);
			}
		}

		#region implemented abstract members of SgsService

		public override SgsIdentities Identity
		{
			get
			{
				return SgsIdentities.GamestateService;
			}
		}


		#endregion

		protected override void HandleOnConnect(object sender, ConnectionStatusArgs e)
		{
			// ToList takes a snapshot of the bindings, and every connect instantiates new handler
			// objects.
			IEnumerable <strange.framework.api.IBinding> handlers = Injector.binder.GetAllBindingsOf<IGamestateServiceHandler>().ToList();

			foreach (var handler in handlers)
			{
				IGamestateServiceHandler h = Injector.Instantiate(handler as IInjectionBinding) as IGamestateServiceHandler;

				h.InitHandlers(this);
			}

			base.HandleOnConnect(sender, e);
		}
	}
}
