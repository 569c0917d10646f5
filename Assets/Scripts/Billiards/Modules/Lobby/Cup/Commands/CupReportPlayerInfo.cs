/*
 * Pairs a player id with the ball side sent in cup gameplay reports.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
    public class CupReportPlayerInfo
    {
        public int PlayerID { get; set; }

        public int PlayerSide { get; set; }
    }
}
