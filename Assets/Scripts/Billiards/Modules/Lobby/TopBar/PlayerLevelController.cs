/*
 * Top bar level display made of a level label and a progress slider. It subscribes to the app
 * state machine in Start, unsubscribes in OnDestroy and calls UpdateLevel on every state change.
 * SetLevel writes the level number as text, and SetSliderValue sets the slider value directly.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar
{
	public class PlayerLevelController : StrangeBehaviour
	{
		[SerializeField] private Slider levelProgress;
		[SerializeField] private Text levelLabel;

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestate { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		protected override void Start()
		{
			base.Start();
			AppStateModel.FSM.StateChanged += OnStateChange;
		}

		protected override void OnDestroy()
		{
			AppStateModel.FSM.StateChanged -= OnStateChange;
			base.OnDestroy();
		}

		private void OnStateChange(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
		{
			UpdateLevel();
		}

		private void UpdateLevel()
		{
		}

		private void SetLevel(int level)
		{
			levelLabel.text = level.ToString();
		}

		private void SetSliderValue(float value)
		{
			levelProgress.value = value;
		}
	}
}
