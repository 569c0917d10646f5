/*
 * Describes one cup player: id, name, avatar URL, country, level, win stats and whether they are
 * connected.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Data
{
    public class PlayerInCup
    {
        public int UserId;
        public int UserLevel;
        public int UserGamesWon;
        public int UserTotalWonCoins;
        public string ImgUrl;
        public string UserName;
        public string Country;
        public bool Connected;
    }
}
