/*
 * Sends a prepared analytics payload as a form POST on a coroutine started through the injected
 * runner. The request is fire-and-forget, and its response is never read.
 */
using System.Collections;
using System.Text;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Analytics.Service
{
    public class AnalyticsService
    {
        [Inject]
        public ICoroutineRunner RoutineRunner { get; set; }

        IEnumerator SendAnalyticsEvent(JSON eventData)
        {
            string urlAdress = "http://stats.example";
            // The compact JSON text is URL-escaped and sent as the single form field data, encoded
            // as UTF-8 bytes.
            string stringToEncode = "data=" + WWW.EscapeURL(eventData.Print(false));
            var rawData = Encoding.UTF8.GetBytes(stringToEncode);
            var www = new WWW(urlAdress, rawData);

            yield return www;
        }

        public void SendEvent(JSON json)
        {
            RoutineRunner.StartCoroutine(SendAnalyticsEvent(json));
        }
    }
}
