using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.GameConfig
{
    /// <summary>
    /// One stake table of the game config: entry cost, prize, turn time and rules.
    /// </summary>
    public class TableConfigData
    {
        private const int BLITZ_SUBTYPE = 1;

        public int SubType;
        public int Prize;
        public int Rank;
        /// <summary>
        /// Turn time in seconds.
        /// </summary>
        public int Turn;
        public int Cost;
        public int TableTime;
        public bool TricksAllowed;
        public bool PocketDeclaration;
        public bool ConstantPocketDeclaration;
        public int RewardPointWin;
        public int RewardPointLost;
        public bool ShowRuler;
        public int LevelNeeded;

        public bool IsBlitz
        {
            get { return SubType == BLITZ_SUBTYPE; }
        }

        public int RealPrize
        {
            get { return Prize; }
        }

        public int TurnMiliseconds
        {
            get { return Turn * 1000; }
        }

        public string FormattedRealCost()
        {
            return GamechipsHelpers.NumberWithFormat(Cost);
        }
    }
}
