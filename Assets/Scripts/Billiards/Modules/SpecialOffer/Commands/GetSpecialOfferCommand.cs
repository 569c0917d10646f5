/*
 * Requests a special offer from the player service. It sends the player's nickname, the numeric
 * affiliate ID from config, a tz-style time zone name and the language code.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using System;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class GetSpecialOfferCommand : Command
    {
        [Inject]
        public IPlayerService IPlayerService { get; set; }

        [Inject]
        public PlayerGamestateModel GamesatateModel { get; set; }

        [Inject]
        public ApplicationModel ApplicationModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        public override void Execute()
        {
            IPlayerService.GetSpecialOffer(GetStandardParameters());
        }

        private GetSpecialOfferData GetStandardParameters()
        {
            // The sign is flipped because Etc/GMT zone names use an inverted sign. Local UTC+2
            // gives "Etc/GMT-2" and UTC gives "Etc/GMT+0". UTC+5:30 gives "Etc/GMT-5", because the
            // minutes are dropped.
            var offset = -TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
            string timeZone = "Etc/GMT" + offset.Hours.ToString("+0;-#");
            // int.Parse throws if AffiliateId is not a whole number.
            int affilId = int.Parse(ConfigModel.AffiliateId);
            // "en_US" becomes "en", and a value without an underscore is kept whole.
            string language = ApplicationModel.Language.Split('_')[0];

            var paramertes = new GetSpecialOfferData(
                GamesatateModel.PlayerSocialModel.Nickname,
                affilId,
                timeZone,
                language);

            return paramertes;
        }
    }
}
