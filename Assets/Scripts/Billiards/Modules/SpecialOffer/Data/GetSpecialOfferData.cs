using Assets.Scripts.Billiards.App.Services.Player;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Data
{
    public class GetSpecialOfferData
    {
        private JSON json;

        public GetSpecialOfferData(string userName,int affiliateID,string timezone,string language)
        {
            json = new JSON();

            int includeDrafts = 0;
#if UNITY_EDITOR || UNITY_STANDALONE
            includeDrafts = 1;
#endif

            json.AddField("include_drafts", includeDrafts);
            json.AddField("user_name", userName);
            json.AddField("affiliate_id", affiliateID);
            json.AddField("timezone", timezone);
            json.AddField("language_code", language);
        }

        public void SetGameStatistic(int played, int won, int lost)
        {
            json.AddField("games_played", played);
            json.AddField("games_won", won);
            json.AddField("games_lost", lost);
        }

        public override string ToString()
        {
            return json.Print(false);
        }
    }
}
