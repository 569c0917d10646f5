/*
 * Sends matchmaking requests to the game server and routes its find-game, game-ended and
 * game-cancelled replies to injected signals. It registers these routes in a [PostConstruct] step
 * through the injected IMessageHandler, so they are in place as soon as the injector builds the
 * service. The find-game route is removed on the first lobby close, while the game-ended and
 * game-cancelled routes remain. FindGame builds its payload from the chosen level and the player's
 * social profile, and FindGameExit sends an empty payload.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.App.Services.FindGame
{
	public class FindGameService : IFindGameService
	{
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public OnFindGameMessageSignal OnFindGame { get; set; }

		[Inject]
		public OnGameCanceledMessageSignal OnGameCancelledSignal { get; set; }

		[Inject]
		public OnGameEndedSignal OnGameEnded { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public ChooseLevelModel ChooseLevelModel { get; set; }

		[Inject]
		public LobbyCloseSignal OnLobbyCloseSignal { get; set; }

		[Inject]
		public IMessageHandler MessageHandler { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public FindGameService()
		{
		}

		/// <summary>
		/// Runs after injection, so every [Inject] property is already set; AddOnce means only the
		/// first LobbyCloseSignal dispatch reaches OnClose.
		/// </summary>
		[PostConstruct]
		public void InitHandlers()
		{
			MessageHandler.AddMessageHandler(LogicMessage.FIND_GAME, OnFindGame);
			MessageHandler.AddMessageHandler(LogicMessage.GAME_ENDED, OnGameEnded);
			MessageHandler.AddMessageHandler(LogicMessage.GAME_CANCELED, OnGameCancelledSignal);
			OnLobbyCloseSignal.AddOnce(OnClose);
		}

		private void OnClose()
		{
			MessageHandler.RemoveMessageHandler(LogicMessage.FIND_GAME);
		}


		public void FindGame()
		{
			// The chosen level is cast to int and sent as table_id.
			JSON msg = GenerateFindGameData((int)ChooseLevelModel.ActualLevel);
			MessageHandler.SendMessage(LogicMessage.FIND_GAME, msg.Print());
		}

		private JSON GenerateFindGameData(int tableID)
		{
			JSON msg = new JSON();

			// game_id is fixed to pool8 and keep_alive is always true; name, avatar and country
			// are read from PlayerSocialModel, which must be set before FindGame is called.
			msg.AddField("game_id", "pool8");
			msg.AddField("table_id", tableID);
			msg.AddField("img_url", PlayerGamestateModel.PlayerSocialModel.AvatarURL);
			msg.AddField("user_name", PlayerGamestateModel.PlayerSocialModel.Nickname);
			msg.AddField("country", PlayerGamestateModel.PlayerSocialModel.Country);
			msg.AddField("keep_alive", true);

			return msg;
		}

		public void FindGameExit()
		{
			MessageHandler.SendMessage(LogicMessage.FIND_GAME_EXIT, string.Empty);
		}

	}
}
