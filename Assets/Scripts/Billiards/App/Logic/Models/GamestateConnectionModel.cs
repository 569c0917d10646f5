/*
 * Plain fields grouping a host, a ports string, a user id, sid and a group id.
 */
namespace Assets.Scripts.Billiards.App.Logic.Models
{
    public class GamestateConnectionModel
    {
        public string host;
        public string ports;
        public int user_id;
        public string sid;
        public int group_id;
    }
}
