/*
 * Shows the stake of the currently chosen table level: once injection finishes, it looks up that
 * level's table config and writes its formatted cost into the sibling Text. It then lets an
 * optional IAfterUpdateText component react to the new text.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class MatchingPlayerStake : StrangeBehaviour
    {
        #region Injected Models

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }

        #endregion

        [PostConstruct]
        public void Init()
        {
            // The LevelType value of ActualLevel is cast and used directly as an index into
            // TableConfigs, so the list order has to line up with the enum values.
            TableConfigData tableConfigData = ConfigModel.TableConfigs.TableConfigs[(int)ChooseLevelModel.ActualLevel];
            GetComponent<Text>().text = tableConfigData.FormattedRealCost();

            // The hook is optional; without an IAfterUpdateText on this object only the text is
            // set.
            IAfterUpdateText iAfterUpdateText = GetComponent<IAfterUpdateText>();
            if (iAfterUpdateText != null)
                iAfterUpdateText.AfterUpdateText();
        }
    }
}
