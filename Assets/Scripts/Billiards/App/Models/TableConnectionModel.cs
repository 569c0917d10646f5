/*
 * Carries details of the table being joined: location, opponent identity and cosmetics, reconnect
 * flag, match type, table config and tournament round. MatchType defaults to Regular, so
 * IsRankedGame is true until it is changed.
 */
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class TableConnectionModel
    {
        public string Location;
        public int OpponentUserID;
        public string OpponentNick;
        public string OpponentAvatarFrame;
        public string OpponentAvatarView;
        public string OpponentCue;
        public Texture OpponentAvatarTexture;
        public string OpponentCountry;
        public bool Reconnect;
        public MatchTypes MatchType;
        public TableConfigData TableConfig;
        public int TournamentRound;
        
        public TableConnectionModel()
        {
            MatchType = MatchTypes.Regular;
        }
        
        public bool IsTournament => MatchType == MatchTypes.Tournament;
        public bool IsRankedGame => MatchType == MatchTypes.Regular;
        /// <summary>
        /// True only when TournamentRound equals 2; it does not check MatchType.
        /// </summary>
        public bool IsLastRound() => TournamentRound == 2;
    }
}
