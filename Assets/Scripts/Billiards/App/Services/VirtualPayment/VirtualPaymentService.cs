/*
 * Sends virtual-purchase requests to the server and routes the matching replies to signals.
 * InitHandlers stores the gamestate service as the message handler and binds each reply message
 * name to an injected signal. It must run before any Buy method, because they all send through
 * that handler. Each Buy method builds a JSON body, prints it to a string and sends it under the
 * same message name its reply is bound to.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Scripts.Billiards.App.Analytics.Helper;

namespace Assets.Scripts.Billiards.App.Services.VirtualPayment
{
	public class VirtualPaymentService : IVirtualPaymentService, IGamestateServiceHandler
	{
		[Inject]
		public OnBuyItemMessageSignal OnBuyItem {
			get;
			set;
		}
		
		[Inject]
		public OnBuyCurrencyMessageSignal OnBuyCurrency {
			get;
			set;
		}

		[Inject]
		public OnBuyTableItemMessageSignal OnBuyTableItem {
			get;
			set;
		}

		[Inject]
		public OnScratchCardsPurchasedMessageSignal OnScratchCardsPurchased {
			get;
			set;
		}
		
		[Inject]
		public OnBuyGachaBoxSignal OnBuyGachaBox
		{
			get;
			set;
		}
		
		private IMessageHandler messageHandler { get; set; }
		
		public void InitHandlers(GamestateService gamestateService)
		{
			messageHandler = gamestateService;
			// Message names must match the server's exactly, including "buy_gatcha_box", which
			// BuyGachaBox also sends.
			messageHandler.AddMessageHandler("buy_gatcha_box", OnBuyGachaBox);
			messageHandler.AddMessageHandler("buy_item", OnBuyItem);
			messageHandler.AddMessageHandler("buy_currency", OnBuyCurrency);
			messageHandler.AddMessageHandler("buy_table_item", OnBuyTableItem);
			messageHandler.AddMessageHandler("scratch_cards_purchased", OnScratchCardsPurchased);
		}
		
		public void BuyItem(string itemId, PurchasePlaces purchasePlace)
		{
			var buyItemJSON = new JSON();
			buyItemJSON.AddField("item", itemId);
			// client_data records where the purchase started; BuyGachaBox adds the same block, but
			// BuyTableItem and BuyCurrencyItem do not.
			buyItemJSON.AddField("client_data", CreateClientData(purchasePlace));

			messageHandler.SendMessage("buy_item", buyItemJSON.Print(false));
		}

		public void BuyGachaBox(int box_id, PurchasePlaces purchasePlace)
		{
			var buyGachaBox = new JSON();
			buyGachaBox.AddField("box_id", box_id);
			buyGachaBox.AddField("client_data", CreateClientData(purchasePlace));
			
			messageHandler.SendMessage("buy_gatcha_box", buyGachaBox.Print(false));
		}

		private JSON CreateClientData(PurchasePlaces purchasePlace)
		{
			var clientData = new JSON();
			// The enum member's name is sent lowercased, so renaming a PurchasePlaces member
			// changes what the server receives.
			clientData.AddField("purchase_place",purchasePlace.ToString().ToLower());
			return clientData;
		}

		public void BuyTableItem(string itemId)
		{
			var buyItemJSON = new JSON();
			// Table and currency purchases key the id as "item_id", while BuyItem uses "item".
			buyItemJSON.AddField("item_id", itemId);

			messageHandler.SendMessage("buy_table_item", buyItemJSON.Print(false));
		}

		public void BuyCurrencyItem(string itemId)
		{
			var buyItemJSON = new JSON();
			buyItemJSON.AddField("item_id", itemId);
			
			messageHandler.SendMessage("buy_currency", buyItemJSON.Print(false));
		}
	}

}
