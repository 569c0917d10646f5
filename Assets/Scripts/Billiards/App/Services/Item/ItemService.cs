/*
 * Requests scratch card data, charging and prize awards from the game server, and maps the three
 * matching replies to injected signals. GamestateService builds it and wires it on connect, and
 * that is the only place it gets its message handler, so the request methods need InitHandlers to
 * have run. Each request uses the same message id as the reply it expects.
 */
using System;
using Assets.Scripts.Billiards.App.Models.Currencies;
using Assets.Scripts.Billiards.App.Models.ItemModels;
using Assets.Scripts.Billiards.App.Models.ShopCategoryModels;
using Assets.Scripts.Billiards.Modules.Scratch;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Services.Item
{
	public class ItemService : IItemService, IGamestateServiceHandler
	{

		private IMessageHandler messageHandler { get; set; }

		[Inject]
		public OnGetScratchSignal OnGetScratchSignal { get; set; }

		[Inject]
		public ScratchModel ScratchModel { get; set; }

		[Inject]
		public OnScratchcardChargedResponseSignal OnScratchcardCharged { get; set; }

		[Inject]
        public OnScratchcardAwardedResponseSignal ScratchAwardedResponse { get; set; }

		public ItemService()
		{
		}

		public void InitHandlers(GamestateService gamestateService)
		{
			this.messageHandler = gamestateService;
			this.messageHandler.AddMessageHandler(LogicMessage.GET_SCRATCH_CARD, OnGetScratchSignal);
            this.messageHandler.AddMessageHandler(LogicMessage.AWARD_SCRATCH_CARD_PRIZE, ScratchAwardedResponse);
			this.messageHandler.AddMessageHandler(LogicMessage.SCRATCH_CARD_CHARGED, OnScratchcardCharged);
		}


		public void GetScratchCard()
		{
			JSON msg = new JSON();
			// The client's ScratchModel.Version is sent with the request.
			msg.AddField("version", this.ScratchModel.Version);
			this.messageHandler.SendMessage(LogicMessage.GET_SCRATCH_CARD, msg.ToString());
		}

		public void RequestScratchcardCharged()
		{
			// Charge and award requests carry an empty payload, and the result arrives on the same
			// id through the signals registered above.
			this.messageHandler.SendMessage(LogicMessage.SCRATCH_CARD_CHARGED, string.Empty);
		}

		public void RequestScratchcardAward()
		{
			this.messageHandler.SendMessage(LogicMessage.AWARD_SCRATCH_CARD_PRIZE, string.Empty);
		}
	}
}
