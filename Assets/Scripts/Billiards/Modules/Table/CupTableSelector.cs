/*
 * Apply replaces a sibling PrefabSpawner's prefab with TournamentOverride when the connection is a
 * tournament. Otherwise it leaves the configured prefab unchanged. It needs a PrefabSpawner on the
 * same GameObject.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Resources;
using UnityEngine;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class CupTableSelector : MonoBehaviour, IBeforSpawner
	{
		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[SerializeField]
		public GameObject TournamentOverride;

		public void Apply()
		{
			var spawner = GetComponent<PrefabSpawner>();

			if (TableConnectionModel.IsTournament)
				spawner.Prefab = TournamentOverride;
		}
	}
}
