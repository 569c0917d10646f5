/*
 * Decides whether to prompt a guest player to convert to a login provider. There are two contexts:
 * after a purchase, and after enough games. Each context is shown only while the player is logged
 * in as guest and the prompt has not been marked as shown. Those shown flags are stored in
 * PlayerPrefs, so they persist across sessions, whereas IsAfterBuy lives only in memory.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Models {

    public class ConvertGuestWindowModel {

        public const string AFTER_BUY_PROMPT_WAS_SHOWN_KEY = "after_buy_convert_to_login_provider_prompt_was_shown";
        public const string AFTER_GAMES_PROMPT_WAS_SHOWN_KEY = "after_games_convert_to_login_provider_prompt_was_shown";

        /// <summary>
        /// The comparison in IsAfterGames is strict, so the after-games prompt becomes eligible
        /// once GamesPlayed reaches 5.
        /// </summary>
        private const int GAMES_COUNT_THRESHOLD = 4;

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public LoginModel LoginModel { get; set; }

        /// <summary>
        /// Only the two listed contexts update a flag; any other context value is ignored.
        /// </summary>
        public void SetShownInContext(bool shown, GuestConversionWindowContext context) {

            switch (context) {
                case GuestConversionWindowContext.AFTER_BUY:
                    AfterBuyPromptWasShown = shown;
                    break;
                case GuestConversionWindowContext.AFTER_GAMES:
                    AfterGamesPromptWasShown = shown;
                    break;
            }
        }

        public bool ShouldShowAfterBuyPrompt {
            get {
                // All three conditions must hold; for example, a guest after a purchase whose flag
                // is already stored as 1 gets false.
                return IsLoggedAsGuest && IsAfterBuy && !AfterBuyPromptWasShown;
            }
        }

        private bool IsLoggedAsGuest {
            get {
                // The stored login type is cast to LoginTypes before it is compared with GUEST.
                return (LoginTypes)LoginModel.LoginType == LoginTypes.GUEST;
            }
        }

        public bool ShouldShowAfterGamesPrompt {
            get {
                return IsLoggedAsGuest && IsAfterGames && !AfterGamesPromptWasShown;
            }
        }

        /// <summary>
        /// Callers set this flag; it is not persisted and starts false.
        /// </summary>
        public bool IsAfterBuy { get; set; }

        private bool IsAfterGames {
            get {
                return PlayerGamestateModel.PlayerGameplayModel.GamesPlayed > GAMES_COUNT_THRESHOLD;
            }
        }

        private bool AfterBuyPromptWasShown {
            get {
                // A missing key defaults to 0, so the prompt counts as not shown until something
                // stores 1.
                return PlayerPrefs.GetInt(AFTER_BUY_PROMPT_WAS_SHOWN_KEY, 0) == 1;
            }
            set {
                PlayerPrefs.SetInt(AFTER_BUY_PROMPT_WAS_SHOWN_KEY, value ? 1 : 0);
            }
        }

        private bool AfterGamesPromptWasShown {
            get {
                return PlayerPrefs.GetInt(AFTER_GAMES_PROMPT_WAS_SHOWN_KEY, 0) == 1;
            }
            set {
                PlayerPrefs.SetInt(AFTER_GAMES_PROMPT_WAS_SHOWN_KEY, value ? 1 : 0);
            }
        }
    }
}
