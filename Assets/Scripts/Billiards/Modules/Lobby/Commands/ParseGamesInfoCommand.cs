/*
 * Parses the injected JSON string and fills GamesInfoModel with two maps. One comes from the
 * top-level pool8 object and one from tournaments.cup.pool8. Each maps a numeric key to an integer
 * value.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;
using System.Collections.Generic;

using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class ParseGamesInfoCommand : Command
	{
		[Inject]
		public string MassageParams { get; set; }

		[Inject]
		public GamesInfoModel GamesInfoModel { get; set; }

		public override void Execute()
		{
			var response = JSON.Create(MassageParams, -2, false, false);
			var cup = response["tournaments"]["cup"];
			
			GamesInfoModel.eightBallPlayers = ParsePlayers(response["pool8"]);
			GamesInfoModel.eightBallTournamentPlayers = ParsePlayers(cup["pool8"]);
		}

		private Dictionary<int, int> ParsePlayers(JSON jSON)
		{
			Dictionary<int, int> serverData = new Dictionary<int, int>();

			foreach (var key in jSON.keys)
			{
				// int.Parse throws on a non-numeric key, and values are truncated, e.g. 12.8
				// becomes 12.
				serverData.Add(int.Parse(key.ToString()), (int)jSON[key].n);
			}
			return serverData;
		}
	}
}
