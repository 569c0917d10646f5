/*
 * Fills one player's panel on the results screen: the statistic texts, a ribbon label and layout,
 * a result sound and a heart animation. Init stores the side and the results model first, because
 * each of the steps after it branches on those two fields. The player's side shows the stored won
 * and played counts. The opponent's side first adds this game to the opponent counters in the
 * shared statistics model and then shows them. Only the player's side plays a sound, and only the
 * player's win starts the heart animation.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class PlayerResultsView : StrangeBehaviour, IPlayerResults
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayResultsSoundSignal PlayResultsSoundSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestate { get; set; }

        [SerializeField]
        private GameObject Ribbon;

        [SerializeField]
        private GameObject Heart;

        [SerializeField]
        private Text Stat1;
        [SerializeField]
        private Text Stat2;
        [SerializeField]
        private Text Stat3;

        private bool isPlayer;
        private PlayerGameResultsModel resultsModel;
 
        public void Init(bool isPlayer, PlayerGameResultsModel resultsModel, string nickname)
        {
            this.isPlayer = isPlayer;
            this.resultsModel = resultsModel;

            PlayResultSound();
            InitStatTexts();
            InitRibbonElements();
            InitHeartReturn();
        }

        /// <summary>
        /// The opponent counters in PlayerGamestate are changed here, so every Init call with
        /// isPlayer false adds one game, and one win if the opponent won.
        /// </summary>
        private void InitStatTexts()
        {
            if (isPlayer)
            {
                Stat1.text = PlayerGamestate.GameStatisticsModel.GamesWon.ToString();
                Stat2.text = PlayerGamestate.GameStatisticsModel.GamesPlayed.ToString();
                Stat3.text = "-";
            }
            else
            {
                PlayerGamestate.GameStatisticsModel.OpponentGamesPlayed++;
                if (resultsModel.IsWinner)
                {
                    PlayerGamestate.GameStatisticsModel.OpponentGamesWon++;
                }

                Stat1.text = PlayerGamestate.GameStatisticsModel.OpponentGamesWon.ToString();
                Stat2.text = PlayerGamestate.GameStatisticsModel.OpponentGamesPlayed.ToString();
                Stat3.text = "-";

            }
        }

        /// <summary>
        /// The label is IDS_WINNER for a winner on either side. Otherwise it is IDS_TRY_AGAIN for
        /// the player and IDS_LOOSER for the opponent.
        /// </summary>
        private void InitRibbonElements()
        {
            Image ribbonImage = Ribbon.GetComponentInChildren<Image>();
            VocabularyTextSetter ribbonText = Ribbon.GetComponentInChildren<VocabularyTextSetter>();

            if (resultsModel.IsWinner)
            {
                ribbonText.IDS = "IDS_WINNER";
            }

            if (isPlayer)
            {
                RectTransform rt = ribbonText.GetComponent<RectTransform>();
                rt.anchorMin = new Vector2(0.15f, 0f);
                rt.anchorMax = new Vector2(0.9f, 1f);

                if (!resultsModel.IsWinner)
                {
                    ribbonText.IDS = "IDS_TRY_AGAIN";
                }

            }
            else
            {
                if (!resultsModel.IsWinner)
                {
                    ribbonText.IDS = "IDS_LOOSER";
                }
                RectTransform rt2 = ribbonText.GetComponent<RectTransform>();
                rt2.anchorMin = new Vector2(0.1f, 0f);
                rt2.anchorMax = new Vector2(0.85f, 1f);

                // For the opponent, the ribbon image is flipped 180 degrees around Y. The ribbon
                // is also re-anchored so that its top-left pivot is placed relative to the
                // parent's top-right corner.
                ribbonImage.transform.Rotate(0, 180, 0);

                RectTransform rt = Ribbon.GetComponent<RectTransform>();
                rt.anchorMin = new Vector2(1, 1);
                rt.anchorMax = new Vector2(1, 1);
                rt.pivot =  new Vector2(0, 1);

                RectTransform textRt = ribbonText.gameObject.GetComponent<RectTransform>();
                // These lines swap and negate the text insets to mirror them. Example: offsetMin.x
                // 20 and offsetMax.x -30 become 30 and -20, so the left inset of 20 moves to the
                // right side and the right inset of 30 moves to the left.
                float oldLeft = textRt.offsetMin.x*(-1);
                float oldRight = textRt.offsetMax.x*(-1);

                textRt.offsetMin = new Vector2(oldRight, textRt.offsetMin.y);
                textRt.offsetMax = new Vector2(oldLeft, textRt.offsetMax.y);

            }
        }
        /// <summary>
        /// The sound is dispatched only once per screen, from the player's panel, with the win flag
        /// as its argument.
        /// </summary>
        private void PlayResultSound()
        {
            if (isPlayer)
            {
                PlayResultsSoundSignal.Dispatch(resultsModel.IsWinner);
            }
        }
        /// <summary>
        /// The heart animation starts only when the local player won.
        /// </summary>
        private void InitHeartReturn()
        {
            if (isPlayer && resultsModel.IsWinner)
            {
                Heart.GetComponent<AnimateResultsPlayerHeart>().StartAnimation();
            }
        }
    }
}
