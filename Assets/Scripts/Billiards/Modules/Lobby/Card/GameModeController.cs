/*
 * Drives one game-mode card: it sets the localized title, switches between the normal look and the
 * greyed look with a "coming soon" ribbon, and starts the players-online counter. The card image
 * controller is found lazily on this object or a parent, and it is shared by every state change.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.Lobby.Buttons.GameModeLobby;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class GameModeController : MonoBehaviour
    {
        [SerializeField]
        private GameObject commingSoonRibbon;
        [SerializeField]
        private VocabularyTextSetter gameModeTitle;

        [SerializeField]
        private GameModePlayersOnlineUpdater playersOnlineUpdater;

        private CardImageController cardImage;
        /// <summary>
        /// Searches this object and its ancestors on first access and caches only a non-null
        /// result, so a missing controller is searched for again on every access.
        /// </summary>
        public CardImageController CardImage
        {
            get
            {
                if (cardImage == null)
                {
                    cardImage = transform.GetComponentInParent<CardImageController>();
                }

                return cardImage;
            }
        }

        void Start()
        {
            if (CardImage == null)
            {
                // Only logs the error; SetActiveState would still fail later on the null
                // CardImage.
                Debug.LogError(string.Format("No {0} for gameObject {1}", typeof(CardImageController).ToString(), gameObject.name));
            }
        }

        public void SetGameModeTitle(string title)
        {
            gameModeTitle.IDS = title;
        }

        /// <summary>
        /// An inactive card gets the desaturated material, shows the ribbon, and hides both the
        /// title and the players-online text.
        /// </summary>
        public void SetActiveState(bool active)
        {
            CardImage.SetCardAvaliability(active);
            commingSoonRibbon.SetActive(!active);
            gameModeTitle.gameObject.SetActive(active);
            SetActivePlayersOnline(active);
        }

        /// <summary>
        /// Sets the counter's mode, then enables the updater component, which stays enabled
        /// afterwards.
        /// </summary>
        public void SetPlayersOnlineUpdateData(bool tournament)
        {
            playersOnlineUpdater.SetUpdateData(tournament);
            EnablePlayersOnlineView();
        }

        internal void SetActivePlayersOnline(bool isActive)
        {
            playersOnlineUpdater.SetTextVisibility(isActive);
        }

        private void EnablePlayersOnlineView()
        {
            playersOnlineUpdater.enabled = true;
        }
    }
}
