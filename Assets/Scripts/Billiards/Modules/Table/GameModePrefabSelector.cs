/*
 * Apply sets the sibling PrefabSpawner's prefab to pool8Prefab on every call, whatever the game
 * mode. It needs that spawner on the same GameObject.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Resources;
using UnityEngine;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class GameModePrefabSelector : MonoBehaviour, IBeforSpawner
	{
		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[SerializeField]
		private GameObject pool8Prefab;

		public void Apply()
		{
			var spawner = GetComponent<PrefabSpawner>();
			spawner.Prefab = pool8Prefab;
		}
	}
}
