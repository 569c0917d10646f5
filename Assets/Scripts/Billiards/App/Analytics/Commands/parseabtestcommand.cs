/*
 * Loads A/B test settings from an injected Base64 string: the text is decoded to UTF-8 JSON, and
 * its "tests" member is handed to ABTestModel.Parse.
 */
using System.Text;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Handler;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Model;
using Assets.Scripts.Billiards.App.Analytics.Service;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    public class ParseABTestCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public string base64 { get; set; }

        [Inject]
        public ABTestModel ABTestModel { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }
        public override void Execute()
        {
            // An empty string is skipped silently. A null one passes this check, and the exception
            // it then causes in FromBase64String is caught below.
            if (base64 != string.Empty)
            {
                try
                {
                    byte[] data = System.Convert.FromBase64String(base64);
                    string inputata = Encoding.UTF8.GetString(data);
                    JSON onj = new JSON(inputata);
                    JSON tests = onj["tests"];
                    ABTestModel.Parse(tests);
                }
                catch
                {
                    Debug.LogError("ParseABTestCommand Parse");
                }
            }
        }
    }
}
