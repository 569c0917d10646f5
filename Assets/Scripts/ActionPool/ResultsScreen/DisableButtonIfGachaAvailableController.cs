/*
 * Locks a results-screen button while a gacha box can be bought. For the local player it predicts
 * the reward points after this game: current points plus the table's win or loss reward. If that
 * reaches 100, the button is disabled until a box is bought. It is then re-enabled and
 * RefreshResultButtonsSignal lets other result buttons re-check.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
	public class DisableButtonIfGachaAvailableController : StrangeBehaviour, IPlayerResults
	{
		private Button button;
		[Inject]
		public ConfigModel ConfigModel { get; set; }
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }
		[Inject]
		public OnBuyGachaBoxSignal OnBuyGachaBoxSignal { get; set; }
        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }
        [Inject]
        public RefreshResultButtonsSignal RefreshResultButtonsSignal { get; set; }

		protected override void Awake()
		{
			base.Awake();
			button = GetComponent<Button> ();
		}

		public void Init (bool IsPlayer, PlayerGameResultsModel resultsModel, string nickname)
		{
			if (IsPlayer) {
				// Truncated to int before the table reward is added.
				var oldRewardPoints = (int)PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.RewardPoints.Value;
                // The table config is picked by using the chosen level's enum value as an index.
                var tableConfig = ConfigModel.TableConfigs.TableConfigs[(int)ChooseLevelModel.ActualLevel];
                var rewardPointsForTable = resultsModel.IsWinner ? tableConfig.RewardPointWin : tableConfig.RewardPointLost;
                var newRewardPoints = oldRewardPoints + rewardPointsForTable;
				// For example, 90 points plus a win reward of 15 gives 105, so the button is
				// locked. 90 plus a loss reward of 5 gives 95, so it stays as it was.
				if (newRewardPoints >= 100) {
					button.interactable = false;
					// AddOnce removes the listener after the first purchase, so the unlock runs
					// only once for each Init.
					OnBuyGachaBoxSignal.AddOnce(msg => {
						button.interactable = true;
                        RefreshResultButtonsSignal.Dispatch();
					});
				}
			}
		}

	}
}
