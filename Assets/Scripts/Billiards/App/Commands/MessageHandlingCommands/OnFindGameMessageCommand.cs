/*
 * Routes a matchmaking status message by its status string. On success it builds the opponent
 * data, stores it in the named opponent player-info model and dispatches the success signal.
 * Searching and fail each dispatch their own signal, and any other status does nothing.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands {
	using Assets.Scripts.ActionPool.Player;
	using Assets.Scripts.Billiards.App.Models.PlayerModels;
	using Assets.Scripts.Billiards.App.Signals;
	using Assets.Scripts.Billiards.Modules.Lobby.Matching;
	using strange.extensions.command.impl;

	using UnityEngine;

	public class OnFindGameMessageCommand : Command {
		#region StrangeInjects

		[Inject]
		public string messageParams { get; set; }

		[Inject]
		public FindGameSuccessSignal FindGameSuccessSignal { get; set; }

		[Inject]
		public FindGameSearchingSignal FindGameSearchingSignal { get; set; }

		[Inject]
		public FindGameFailSignal FindGameFailSignal { get; set; }

		/// <summary>
		/// Bound by name, so this receives the instance registered as OpponentPlayerInfoModel
		/// rather than the default binding for the type.
		/// </summary>
		[Inject("OpponentPlayerInfoModel")]
		public PlayerInfoModel OpponentPlayerInfoModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }
		#endregion

		public override void Execute() {
			JSON json = new JSON(messageParams);
			string status = json["status"].str;
			if (status == "success") {
				FindGameSuccessData successData = this.GetSuccessData(json);
				// The opponent model is filled before the success signal goes out, so listeners
				// can read it.
				this.OpponentPlayerInfoModel.PopulateModelFromFindGameSuccessData(successData);
				this.FindGameSuccessSignal.Dispatch(successData);
			} else if (status == "searching") {
				this.FindGameSearchingSignal.Dispatch();
			} else if (status == "fail") {
				this.FindGameFailSignal.Dispatch();
			}
		}

		/// <summary>
		/// Besides building the result, this writes the opponent's games won and played into the
		/// player's game statistics model, so calling it changes shared state. The casts truncate
		/// the numeric fields to int.
		/// </summary>
		public FindGameSuccessData GetSuccessData(JSON data) {
			int opponent_id = (int)data["opponent_id"].n;
			string location_id = data["location_id"].str;

			string opponent_name = data["opponent_name"].str;
			string opponent_imgurl = data["opponent_img_url"].str;
			string opponent_country = data["opponent_country"].str;
			string opponent_avatarframe = data["opponent_active_avatar_border"].str;
			string opponent_avatarview = data["opponent_active_avatar_view"].str;
			string opponent_cue = data["opponent_active_cue"].str;

			int opponent_games_played = (int)data["opponent_games_played"].n;
			int opponent_games_won = (int)data["opponent_games_won"].n;

			this.PlayerGamestateModel.GameStatisticsModel.OpponentGamesWon = opponent_games_won;
			this.PlayerGamestateModel.GameStatisticsModel.OpponentGamesPlayed = opponent_games_played;
			
			var response = new FindGameSuccessData() {
				UserID = opponent_id,
				ImgUrl = opponent_imgurl,
				Location = location_id,
				Nickname = opponent_name,
				Country = opponent_country,
				AvatarFrame = opponent_avatarframe,
				AvatarView = opponent_avatarview,
				Cue = opponent_cue
			};

			return response;
		}
	}
}
