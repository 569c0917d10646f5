namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Data
{
    /// <summary>
    /// One match of the cup bracket: its round and row, its two players (-1 while unknown) and
    /// how far its game has got.
    /// </summary>
    public class SlotInCup
    {
        public int Round;
        public int Row;
        public int LeftPlayerId = -1;
        public int RightPlayerId = -1;
        public bool IsGameStarted;
        public bool IsGameEnded;
        public GameplayInCup lastStatus;

        public bool HasPlayer(int playerId)
        {
            return LeftPlayerId == playerId || RightPlayerId == playerId;
        }
    }
}
