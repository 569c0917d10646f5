/*
 * Handles the server reply to a gacha box purchase, which is injected as a raw JSON string. Both
 * branches first dispatch BuyGachaBoxCompleteSignal, which re-enables the buy button. An error
 * reply is forwarded unchanged on OnLoadPlayerInfoSignal. Otherwise the returned items are
 * collected, the player info in the reply is parsed, and a loot box window is instantiated and
 * given the items and box id. An analytics event is sent whenever the reply has a box_id.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Signals;
using MiniJSON;
using strange.extensions.injector.api;
using UnityEngine;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Common.Debugging;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Gacha {
	internal class BuyGachaResponseCommand : Command {
		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public ParsePlayerInfoSignal ParsePlayerInfo { get; set; }

		[Inject]
		public BuyGachaBoxCompleteSignal BuyGachaBoxCompleteSignal { get; set; }

		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		[Inject]
		public GachaConfigModel GachaConfigModel { get; set; }

		[Inject]
		public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { get; set; }

		public override void Execute() {
			List<GachaItem> gachaItemsDesc = new List<GachaItem>();
			var data = new JSON(MessageParams, -2, false, false);
            if (data.HasField("error"))
            {
                BuyGachaBoxCompleteSignal.Dispatch();
                OnLoadPlayerInfoSignal.Dispatch(MessageParams);
            }
            else
            {
                BuyGachaBoxCompleteSignal.Dispatch();

                // Each entry must carry id, type and quantity; quantity is a JSON number cast to
                // int, so a fractional value is truncated.
                foreach (object item in data["items"].list) {
                    var itemInfo = item as JSON;
                    gachaItemsDesc.Add(new GachaItem(itemInfo["id"].str, itemInfo["type"].str, (int)itemInfo["quantity"].n));
                }

                int boxID = data.GetInt("box_id");

                ParsePlayerInfo.Dispatch(data);

                GameObject lootBoxParent = Resources.Load<GameObject>("Prefabs/ActionPool/LootBox/LootBoxWindow");
                GameObject lootBox = lootBoxParent.InstantiateWithSubPrefabs(Injector);
                LootBoxController lootBoxController = lootBox.GetComponentInChildren<LootBoxController>();
                // These are set right after instantiation, before LootBoxController.Start reads
                // them.
                lootBoxController.ItemsToSpawn = gachaItemsDesc;
                lootBoxController.boxID = boxID;
            }

			//Send analytics
			if (data.HasField("box_id")) {
				// This also runs for an error reply that contains box_id, in which case
				// gachaItemsDesc is empty. GetGacha returns a default model, not null, for an
				// unknown id.
				int boxId = (int) data["box_id"].n;
				GachaModel gachaModel = GachaConfigModel.GetGacha(boxId);

				AnalyticsEvents.SendShopOpenCaseEvent(boxId, gachaModel.cost, 
					gachaModel.itemsAmount, gachaItemsDesc);
			}
		}
	}
}
