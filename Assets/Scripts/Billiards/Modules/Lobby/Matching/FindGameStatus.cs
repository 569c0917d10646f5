/*
 * Three string constants naming search statuses: success, searching and fail.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Matching
{
    public class FindGameStatus
    {
        public const string SUCCESS = "success";
        public const string SEARCHING = "searching";
        public const string FAIL = "fail";
    }
}
