/*
 * On start, fills a localized round label with the tournament round in "n/3" form.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.LocalBalance.TextFormaters;
using Assets.Scripts.Common.Resources;
using Assets.Scripts.Common.Utils;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class CupRoundController : StrangeBehaviour
	{
		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[SerializeField]
		private VocabularyTextSetter text;

		protected override void Start()
		{
			base.Start();

			UpdateRound();
		}

		private void UpdateRound()
		{
			// TournamentRound is zero-based here: round 0 shows " 1/3" and round 2 shows " 3/3".
			// The total of three is fixed in the format string.
			text.Set("IDS_ROUND", new AppendTextFormater(string.Empty, " {0}/3", TableConnectionModel.TournamentRound + 1));
		}
	}
}
