/*
 * Contract for player requests. It covers loading game state, config, profiles, games info, daily
 * bonus and friend rankings, and starting a session. It also covers setting social info and
 * settings, subscribing to a tournament, collecting a bonus, fetching and claiming special offers,
 * claiming reward points, sending power-up changes and setting an active table element. Every
 * member returns void, so no result comes back through these calls.
 */
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;

namespace Assets.Scripts.Billiards.App.Services.Player
{
    public interface IPlayerService
    {
        /// <summary>
        /// Takes no id, unlike LoadGameState(int); the two names differ only in letter case.
        /// </summary>
        void LoadGamestate();
        void LoadConfig();
        void LoadGameState(int playerID);
        void LoadPlayerProfile(int playerID);
        void StartSession();
        void SetSocialInfo(string nick, string imgUrl, string country, string uid);
        /// <summary>
        /// Nick-only overload of the four-argument SetSocialInfo above.
        /// </summary>
        void SetSocialInfo(string nick);
        void LoadGamesInfo();
        void SetSettings(bool musicEnabled, bool soundEnabled, bool chatEnabled, bool autoReconnect);
        void GetFriendRankings();
        void SubscribeToTournament(string nick, string imgUrl, string country, int configId, int tableId);
        void LoadDailyBonus();
        void CollectProgressiveBonus();
        void GetSpecialOffer(GetSpecialOfferData parameters);
        void ClaimSpecialOffer(int promotion_id);
        void ClaimRewardPoints();
        void SendChangePowerUps();
        void SetActiveTableElement(string itemId);
    }
}
