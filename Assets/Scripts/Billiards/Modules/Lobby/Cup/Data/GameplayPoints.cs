namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Data
{
    /// <summary>
    /// A player's entry in the score of a cup gameplay report.
    /// </summary>
    public class GameplayPoints
    {
        public int PlayerId;
    }
}
