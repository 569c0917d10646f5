/*
 * Fills the name and status part of one player's results panel. Init stores whether the panel is
 * the player's or the opponent's and keeps the results model. It then sets the nickname text,
 * shows the background that belongs to that side, and shows the concede and win images according
 * to the model's flags.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class ResultsPlayerInfo : StrangeBehaviour,IPlayerResults
    {
        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        [SerializeField]
        private VocabularyTextSetter PlayerName;
        [SerializeField]
        private Image PlayerNameBackground;
        [SerializeField]
        private Image OpponentNameBackground;
        [SerializeField]
        private Image ConcedeImage;
        [SerializeField]
        private Image WinImage;

        private PlayerGameResultsModel resultsModel;
        private bool isPlayer;

        public void Init(bool IsPlayer, PlayerGameResultsModel resultsModel, string nickname)
        {
            this.isPlayer = IsPlayer;
            this.resultsModel = resultsModel;

            InitPlayerNickname(nickname);
            InitConcedeFlag();
            InitWinImage();
        }

        /// <summary>
        /// The nickname is assigned to IDS as it is. Both backgrounds are hidden first, so exactly
        /// one of them is visible afterwards, whatever state the prefab started in.
        /// </summary>
        private void InitPlayerNickname(string nickname)
        {
            PlayerName.IDS = nickname;
            PlayerNameBackground.gameObject.SetActive(false);
            OpponentNameBackground.gameObject.SetActive(false);

            if (isPlayer)
            {
                PlayerNameBackground.gameObject.SetActive(true);
            }
            else
            {
                OpponentNameBackground.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The concede and win images follow the model flags directly, so each one is hidden
        /// whenever its flag is false.
        /// </summary>
        private void InitConcedeFlag()
        {
            ConcedeImage.gameObject.SetActive(resultsModel.PlayerConceded);
        }

        private void InitWinImage()
        {
            WinImage.gameObject.SetActive(resultsModel.IsWinner);
        }
    }
}
