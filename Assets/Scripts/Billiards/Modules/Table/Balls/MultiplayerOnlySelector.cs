/*
 * Before spawning, clears this object's PrefabSpawner prefab when the app is in the TRAINING
 * state, and leaves it unchanged in every other state.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class MultiplayerOnlySelector : MonoBehaviour, IBeforSpawner
	{
		[Inject]
        public AppStateModel AppStateModel { get; set; }

		public void Apply()
		{
			var spawner = GetComponent<PrefabSpawner>();
            if (AppStateModel.FSM.CurrentState == AppStates.TRAINING)
            {
				spawner.Prefab = null;
            }
		}
	}
}
