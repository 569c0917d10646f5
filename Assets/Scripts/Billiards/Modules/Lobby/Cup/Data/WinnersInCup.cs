namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Data
{
    /// <summary>
    /// The winner of a cup match in the given round.
    /// </summary>
    public class WinnersInCup
    {
        public readonly int Winner;
        public readonly int Round;

        public WinnersInCup(int winner, int round)
        {
            Winner = winner;
            Round = round;
        }
    }
}
