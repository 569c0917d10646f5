/*
 * Reconnects the player to the table described by ReconnectData. Execute shows a waiting window
 * and, two seconds later via DOTween, Reconnect runs. It sets the stake and the reconnect flag,
 * moves the FSM to CONNECT_TO_TABLE and requests the opponent's profile. The command stays
 * retained until a loaded profile arrives whose user ID differs from the player's own. That
 * profile and ReconnectData then fill TableConnectionModel and the command is released.
 */
using strange.extensions.command.impl;

using Assets.Scripts.Billiards.App.Models;

using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;

using Assets.Scripts.Common.Modules.LanguageSettings.Model;

using strange.extensions.injector.api;

using Assets.Scripts.Billiards.Modules.Rankings.Views;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Common.Modules.ActivitiesManager.Impl;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using DG.Tweening;
using Assets.Scripts.Billiards.Modules.PlayerProfile;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	class ReconnectingToTableCommand : Command
	{
		[Inject]
		public ReconnectToTableVO ReconnectData { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public IPlayerService PlayerService { get; set; }

		[Inject]
		public LoadedPlayerProfileSignal LoadedPlayerProfileSignal { get; set; }

		[Inject]
		public PlayerGamestateModel GamestateModel { get; set; }

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		[Inject]
		public AvatarCacheModel AvatarCacheModel { get; set; }

		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }
		[Inject]
		public IInjector IInjector { get; set; }

		[Inject]
		public ShowWaitingWindowSignal ShowWaitingWindowSignal { get; set; }

		public override void Execute()
		{
			ShowWaitingWindowSignal.Dispatch("IDS_CONNECTING_TO_TABLE");
			DOVirtual.DelayedCall(2, Reconnect);
		}

		private void Reconnect()
		{
			// The table ID doubles as the stake, which later serves as the key into the table
			// configs.
			AppStateModel.CurrentStake = ReconnectData.tableID;
			TableConnectionModel.Reconnect = true;
			AppStateModel.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);

			PlayerService.LoadPlayerProfile(ReconnectData.opponentId);
			LoadedPlayerProfileSignal.AddListener(UpdatePlayerProfileModel);
			// Retain keeps the command alive after Execute returns, so the profile listener can
			// still run; Release in the listener ends it.
			this.Retain();
		}

		private void UpdatePlayerProfileModel(PlayerProfileModel obj)
		{
			// Profile loads carrying the player's own ID are ignored, and the listener stays
			// attached until another profile arrives.
			if(GamestateModel.PlayerSocialModel.ID != obj.UserID)
			{
				LoadedPlayerProfileSignal.RemoveListener(UpdatePlayerProfileModel);
				TableConnectionModel.OpponentUserID = ReconnectData.opponentId;
				TableConnectionModel.OpponentAvatarFrame = ReconnectData.avatarFrame;
				TableConnectionModel.Location = ReconnectData.locationId;
				// The stake must be a key of TableConfigs, or the dictionary indexer throws
				// KeyNotFoundException before Release runs.
				TableConnectionModel.TableConfig = ConfigModel.TableConfigs.TableConfigs[AppStateModel.CurrentStake];
				TableConnectionModel.OpponentAvatarTexture = AvatarCacheModel.GetAvatar(obj.UserID);
				TableConnectionModel.OpponentCountry = obj.Country;
				TableConnectionModel.OpponentNick = obj.Nick;
				TableConnectionModel.MatchType = ReconnectData.matchType;
				this.Release();
			}
		}
	}
}
