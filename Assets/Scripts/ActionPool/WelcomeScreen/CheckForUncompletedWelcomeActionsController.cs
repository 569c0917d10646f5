/*
 * Sends the signal to check for uncompleted welcome actions once, when this component starts, and
 * leaves the checking to whatever handles that signal.
 */
using Assets.Scripts.ActionPool.WelcomeScreen;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
	public class CheckForUncompletedWelcomeActionsController : StrangeBehaviour
	{
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public CheckForUncompletedWelcomeActionsSignal CheckForUncompletedWelcomeActionsSignal { get; set; }

		protected override void Start ()
		{
			// The base start-up runs before the signal is sent.
			base.Start ();

			CheckForUncompletedWelcomeActionsSignal.Dispatch ();
		}
	}
}
