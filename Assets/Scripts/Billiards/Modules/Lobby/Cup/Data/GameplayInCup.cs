namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Data
{
    /// <summary>
    /// The state of a running cup match: whose turn it is, the players with their ball sides and
    /// the balls left on the table.
    /// </summary>
    public class GameplayInCup
    {
        public int CurrentId;
        public int Round;
        public int[] Players;
        public int[] PlayerSides;
        public int[] Balls;
    }
}
