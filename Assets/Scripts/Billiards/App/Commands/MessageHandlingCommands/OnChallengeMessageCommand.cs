/*
 * Starts a challenge match from a server message. It stores the stake, switches the app state
 * machine to friend matching, requests the opponent's profile and waits, retained, for the
 * loaded-profile signal. When that signal arrives it fills the table connection model with
 * opponent details from the friends list, closes all windows and releases itself. The match type
 * is set to Challenge, and the cancel handler reads it to return to the lobby instead of to
 * matching.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.ActionPool.Analytics.Helper;
	using Assets.Scripts.Billiards.App.Models;
	using Assets.Scripts.Billiards.App.Models.PlayerModels;
	using Assets.Scripts.Billiards.App.Services.Player;
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.Modules.Lobby.Matching;
	using Assets.Scripts.Billiards.Modules.PlayerProfile;
	using strange.extensions.command.impl;

	public class OnChallengeMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string MessageParams { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		[Inject]
		public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

		[Inject]
		public PlayerFriendsModel PlayerFriendsModel { get; set; }

		[Inject]
		public AvatarCacheModel AvatarCacheModel { get; set; }
		[Inject]
		public LoadedPlayerProfileSignal LoadedPlayerProfileSignal { get; set; }

		[Inject]
		public IPlayerService PlayerService { get; set; }
		#endregion

		#region Services
		#endregion

		/// <summary>
		/// Opponent id and location are kept in fields because the profile callback needs them
		/// again.
		/// </summary>
		private int userID;
		private string location;

		public override void Execute() {
			JSON data = new JSON(this.MessageParams);
			this.userID = (int)data["opponent_id"].n;
			this.location = data["location_id"].str;
			// The table id is stored as the current stake and later used as the key into the table
			// configs when the connection is prepared.
			int stake = (int)data["table_id"].n;
			this.AppStateModel.CurrentStake = stake;

			// The listener is subscribed before LoadPlayerProfile is called, so a signal raised
			// during that call still reaches this command.
			this.LoadedPlayerProfileSignal.AddListener(this.UpdatePlayerProfileModel);
			this.AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING_FRIENDS);
			this.PlayerService.LoadPlayerProfile(this.userID);
			this.Retain();
		}

		private void UpdatePlayerProfileModel(PlayerProfileModel model) {
			// Unsubscribing first makes this handler run once per command. The loaded profile
			// itself is not read; the opponent details come from the friends list.
			this.LoadedPlayerProfileSignal.RemoveListener(this.UpdatePlayerProfileModel);
			FriendSocialModel friend;

			if (this.PlayerFriendsModel.PlayingFriends.ContainsKey(this.userID)) {
				friend = this.PlayerFriendsModel.PlayingFriends[this.userID];
			} else {
				friend = new FriendSocialModel {
													ID = this.userID,
													Nickname = "Unknown Player",
													Country = "PL",
													AvatarURL = string.Empty,
													AvatarTexture = null
												};
			}

			string imgUrl = friend.AvatarURL;
			string nick = friend.Nickname;
			string country = friend.Country;

			FindGameSuccessData data = new FindGameSuccessData {
				UserID = this.userID,
				ImgUrl = imgUrl,
				Location = this.location,
				Nickname = nick,
				Country = country
			};
			this.PrepareTableConnection(data);
			this.CloseAllWindowsSignal.Dispatch();
			// This pairs with the Retain in Execute and ends the command.
			this.Release();
		}

		private void PrepareTableConnection(FindGameSuccessData data) {
			var opponentAvatar = this.AvatarCacheModel.GetAvatar(data.UserID);
			this.TableConnectionModel.OpponentUserID = data.UserID;
			// The data built in UpdatePlayerProfileModel does not set AvatarFrame, AvatarView or
			// Cue, so these take FindGameSuccessData's defaults.
			this.TableConnectionModel.OpponentAvatarFrame = data.AvatarFrame;
			this.TableConnectionModel.OpponentAvatarView = data.AvatarView;
			this.TableConnectionModel.OpponentCue = data.Cue;
			this.TableConnectionModel.Location = data.Location;
			// The current stake must be a valid key into TableConfigs.
			this.TableConnectionModel.TableConfig = this.ConfigModel.TableConfigs.TableConfigs[this.AppStateModel.CurrentStake];
			this.TableConnectionModel.OpponentAvatarTexture = opponentAvatar;
			this.TableConnectionModel.OpponentCountry = data.Country;
			this.TableConnectionModel.OpponentNick = data.Nickname;
			this.TableConnectionModel.Reconnect = false;
			this.TableConnectionModel.MatchType = MatchTypes.Challenge;
		}
	}
}
