/*
 * Applies a full gamestate message to several models in a fixed order: feature overrides,
 * settings, powerup slots, player profile via a signal, extras, the reconnect flag and queued
 * invitations. Each step reads its own top-level field and mostly leaves its model untouched when
 * that field is missing. The exceptions are the feature overrides, which are always cleared, and
 * the extras, which are reset. The raw message goes out on the gamestate result signal last, after
 * this command's own model updates.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using System;
	using System.Collections.Generic;
	using Assets.Scripts.ActionPool.PowerUp;
	using Assets.Scripts.ActionPool.PowerUp.Model;
	using Assets.Scripts.Billiards.App.Models;
	using Assets.Scripts.Billiards.App.Models.PlayerModels;
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.Modules.Lobby.Cup;
	using Assets.Scripts.Billiards.Modules.Notifications;
	using Assets.Scripts.Billiards.Modules.Shop.Models;
	using Assets.Scripts.Billiards.Modules.Settings;
	using Assets.Scripts.Common.Helpers;
	using JetBrains.Annotations;
	using strange.extensions.command.impl;
	using UnityEngine;

	public class OnLoadGamestateMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public GameStateResultSignal GameStateResultSignal { get; set; }

		[Inject]
		public ParsePlayerInfoSignal ParsePlayerProfileSignal { get; set; }

		[Inject]
		public SettingsModel SettingsModel { get; set; }

		[Inject]
		public LobbyNotificationManagerModel LobbyNotificationManager { get; set; }

		[Inject]
		public TryReconnectToTableSignal ReconnectToTableSignal { get; set; }

		[Inject]
		public ICoroutineRunner CoroutineRunner { get; set; }

		[Inject]
		public ReconnectToTournamentSignal ReconnectToTournamentSignal { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public ShopModel ShopModel { get; set; }

		[Inject]
		public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

		[Inject]
		public FeaturesParsedSignal FeaturesParsedSignal { get; set; }

		[Inject]
		public ActivePowerupsModel PowerupSlotsModel { get; set; }
		#endregion

		public override void Execute() {
			JSON gameState = new JSON(this.MessageParams);
			
			this.ParseFeatureAvailabilityOverrides(gameState);
			this.ParseSettings(gameState);
			this.ParsePowerupSlots(gameState);
			this.ParsePlayerProfileSignal.Dispatch(gameState);
			this.ParseExtras(gameState);
			this.ParseReconnectData(gameState);
			this.EnqueueInvitations(gameState);
			this.GameStateResultSignal.Dispatch(this.MessageParams);
		}

		private void ParseFeatureAvailabilityOverrides(JSON json) {
			// Overrides are cleared before reading, so overrides from an earlier gamestate do not
			// survive when the new one omits or changes them.
			this.FeaturesAvailabilityModel.ClearAvailabilityOverrides();
			if (!json.HasField( FeaturesAvailabilityModel.FeaturesOverrideFieldName)) {
				return;
			}
			JSON featureOverrides = json[FeaturesAvailabilityModel.FeaturesOverrideFieldName];
			foreach (string featureName in featureOverrides.keys) {
				// An override is on only for the exact value 1; 0, 2 or 0.5 all turn the feature
				// off.
				this.FeaturesAvailabilityModel.AddFeatureOverride(featureName, featureOverrides.GetField(featureName).n == 1d);
			}

			// This is reached only when the overrides field exists, so a gamestate without it
			// raises no features-parsed signal.
			this.FeaturesParsedSignal.Dispatch();
		}

		private void ParseReconnectData(JSON json) {
			// The reconnected flag is set only once. A later gamestate with current_game or
			// current_table finds it already true and changes nothing.
			if (json.HasField("current_game") && !this.PlayerGamestateModel.reconnected) {
				this.PlayerGamestateModel.reconnected = true;
				JSON currentTable = json["current_game"];
				string locationID = currentTable["location_id"].str;
				JSON location_data = currentTable["location_data"];
			}
			if (json.HasField("current_table") && !this.PlayerGamestateModel.reconnected) {
				this.PlayerGamestateModel.reconnected = true;
			}
		}

		private void ParseSettings(JSON json) {
			if (json.HasField("settings")) {
				JSON settings = json["settings"];
				// Any positive number enables a setting; zero or a negative value disables it.
				this.SettingsModel.ChatEnabled.Value = settings.GetField("chat_enabled").n > 0;
				this.SettingsModel.MusicEnabled.Value = settings.GetField("music_enabled").n > 0;
				this.SettingsModel.SoundEnabled.Value = settings.GetField("sound_enabled").n > 0;
				this.SettingsModel.AutoReconnectEnabled.Value = settings.GetField("auto_reconnect_enabled").n > 0;
			}
		}

		private void ParsePowerupSlots(JSON json) {
			if (json.HasField("powerupslots")) {
				JSON powerupslots = json["powerupslots"];
				// Exactly three slots are read, slot0 to slot2, so the model's Slots must hold at
				// least three entries. Each number is truncated to int and then cast to
				// PowerUpType.
				this.PowerupSlotsModel.Slots[0].Value = (PowerUpType)(int)powerupslots.GetField("slot0").n;
				this.PowerupSlotsModel.Slots[1].Value = (PowerUpType)(int)powerupslots.GetField("slot1").n;
				this.PowerupSlotsModel.Slots[2].Value = (PowerUpType)(int)powerupslots.GetField("slot2").n;
			}
		}

		private void EnqueueInvitations(JSON json) {
			if (!json.HasField("active_invitations")) {
				return;
			}
			var invitations = json["active_invitations"];
			for (int i = 0; i < invitations.Count; i++) {
				var invitationJSON = invitations[i];
				// Any non-zero external value counts as true, so 1 or -1 queue the invitation and
				// 0 skips it. Only external invitations are queued.
				bool external = System.Math.Abs(invitationJSON.GetField("external").n) > double.Epsilon;

				if (external) {
					this.LobbyNotificationManager.EnqueueNotification(InviteFromOponentNotification.FromJSON(invitationJSON));
				}
			}
		}

		private void ParseExtras(JSON json) {
			if (!json.HasField("extras_params")) {
				// Without extras_params all six extras values are reset. When the field is
				// present, the branch below sets only the three welcome-related flags and leaves
				// the rest as they were.
				this.PlayerGamestateModel.ExtrasModel.MobileMigrationRewarded = false;
				this.PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus = false;
				this.PlayerGamestateModel.ExtrasModel.FirstMatchPrize = 0;
				this.PlayerGamestateModel.ExtrasModel.DidShowWelcomeMessage = false;
				this.PlayerGamestateModel.ExtrasModel.DidChooseFirstAvatar = false;
				this.PlayerGamestateModel.ExtrasModel.DidReceiveWelcomeGift = false;
				return;
			}

			var extras = json["extras_params"];
			Dictionary<string, bool> extraParams = new Dictionary<string, bool>();
			for (int i = 0; i < extras.Count; i++) {
				var extraJSON = extras[i];
				// Dictionary.Add throws on a repeated key, so a duplicate key in extras_params
				// aborts the command.
				extraParams.Add(extraJSON["key"].str, (bool)extraJSON["value"]);
			}

			// A flag missing from the message defaults to false.
			bool didShowWelcomeMessage = extraParams.ContainsKey("didShowWelcomeMessage") ? Convert.ToBoolean(extraParams["didShowWelcomeMessage"]) : false;
			bool didChooseFirstAvatar = extraParams.ContainsKey("didChooseFirstAvatar") ? Convert.ToBoolean(extraParams["didChooseFirstAvatar"]) : false;
			bool didReceiveWelcomeGift = extraParams.ContainsKey("didReceiveWelcomeGift") ? Convert.ToBoolean(extraParams["didReceiveWelcomeGift"]) : false;
				
			this.PlayerGamestateModel.ExtrasModel.DidShowWelcomeMessage = didShowWelcomeMessage;
			this.PlayerGamestateModel.ExtrasModel.DidChooseFirstAvatar = didChooseFirstAvatar;
			this.PlayerGamestateModel.ExtrasModel.DidReceiveWelcomeGift = didReceiveWelcomeGift;
		}
	}
}
