/*
 * Stores named boolean flags on the game state server through GamestateService, which InitHandlers
 * must supply before SetKey is called.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Core.Signals;
using Assets.Scripts.Billiards.MainMenu.Currency.Signals;

namespace Assets.Scripts.Billiards.App.Services
{
    public class ExtrasService : IGamestateServiceHandler
    {
        /// <summary>
        /// Flag names meant to be passed to SetKey as its key.
        /// </summary>
        public const string didShowWelcomeMessage = "didShowWelcomeMessage";
        public const string didChooseFirstAvatar = "didChooseFirstAvatar";
        public const string didReceiveWelcomeGift = "didReceiveWelcomeGift";

        IMessageHandler messageHandler { get; set; }

        public ExtrasService()
        {
        }

        public void InitHandlers(GamestateService gamestateService)
        {
            messageHandler = gamestateService;
        }

        public void SetKey(string key, bool value) {
            // Builds an object with "key" and "value" fields and sends its printed form as the
            // payload of set_extra_param.
            var json = new JSON();
            json.AddField("key", key);
            json.AddField("value", value);
            messageHandler.SendMessage("set_extra_param", json.Print(false));
        }
    }
}
