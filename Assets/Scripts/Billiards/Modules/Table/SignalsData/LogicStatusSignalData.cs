/*
 * Plain field bag that TableService fills from logic_status messages; any field whose key is
 * missing keeps its default.
 */
namespace Assets.Scripts.Billiards.Modules.Table.SignalsData
{
    using PoolPhysics.Balls;
    using UnityEngine;

    public class LogicStatusSignalData
    {
        public int RoundId;
        public int GameId;
        public int GameMoveId;
        /// <summary>
        /// A None value from the server is stored here as Undefined.
        /// </summary>
        public BallType PlayerBalls0;
        public BallType PlayerBalls1;
        public int SelectHole;
        public int SelectedHoleId;
        public bool IsWhiteInHand;
        public int EventID;
        public int EventSide;
        public bool Question;
    }
}
