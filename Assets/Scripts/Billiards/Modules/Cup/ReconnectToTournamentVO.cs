namespace Assets.Scripts.Billiards.Modules.Cup
{
    /// <summary>
    /// The tournament a player can return to: its stake table and its location.
    /// </summary>
    public class ReconnectToTournamentVO
    {
        public readonly int tableId;
        public readonly string locationId;

        public ReconnectToTournamentVO(int tableId, string locationId)
        {
            this.tableId = tableId;
            this.locationId = locationId;
        }
    }
}
