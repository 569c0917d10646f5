/*
 * Sends analytics JSON to a fixed endpoint as a URL-escaped "data=" form body over an HTTP POST.
 * The request runs in a coroutine started on the injected runner, so SendEvent returns
 * immediately.
 */
using System.Collections;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using System.Text;

namespace Assets.Scripts.ActionPool.Analytics
{
	public class AnalyticsService 
	{
		//  Properties
		[Inject]
		public ICoroutineRunner RoutineRunner {get;set;}
		//  Private Methods
		private IEnumerator SendAnalyticsEvent(JSON eventData)
		{
			const string url = "http://stats.example";  

			var stringToEncode = "data=" + WWW.EscapeURL(eventData.Print(false));

			var rawData = Encoding.UTF8.GetBytes(stringToEncode);
			var www = new WWW(url, rawData);

			// The coroutine waits for the request to finish, and the response is never read.
			yield return www;
		}
		//  Public Methods
		public void SendEvent(JSON json)
		{
			RoutineRunner.StartCoroutine(SendAnalyticsEvent(json));
		}
	}
}
