/*
 * Turns off a results-screen button when the player has fewer hearts than the current table costs.
 * The check runs on Start and again on every RefreshResultButtonsSignal. The listener is removed
 * on destroy.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Models;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class DisableButtonIfNotEnoughHearts : StrangeBehaviour
    {
        private Button button;

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }

        [Inject]
        public RefreshResultButtonsSignal RefreshResultButtonsSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            button = GetComponent<Button>();
            DisableIfNotEnoughHearts();
            RefreshResultButtonsSignal.AddListener(DisableIfNotEnoughHearts);
        }

        private void DisableIfNotEnoughHearts()
        {
            // The cost comes from the table config whose index is the chosen level's enum value.
            var cost = ConfigModel.TableConfigs.TableConfigs[(int)ChooseLevelModel.ActualLevel].Cost;
            var Hearts = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.Value;
            // For example, a cost of 3 with 2 hearts turns the button off.
            if (Hearts < cost)
            {
                // This sets Button.enabled rather than interactable. The check only ever turns the
                // button off; with enough hearts it leaves the current state as it is.
                button.enabled = false;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            RefreshResultButtonsSignal.RemoveListener(DisableIfNotEnoughHearts);
        }
    }
}
