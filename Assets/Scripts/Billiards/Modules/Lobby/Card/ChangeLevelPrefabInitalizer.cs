/*
 * Picks which of four prefabs a sibling PrefabSpawner will create, based on the level currently
 * held in the injected ChooseLevelModel.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class ChangeLevelPrefabInitalizer : MonoBehaviour, IBeforSpawner
    {
        [SerializeField]
        private GameObject PrefabLevel1;
        [SerializeField]
        private GameObject PrefabLevel2;
        [SerializeField]
        private GameObject PrefabLevel3;
        [SerializeField]
        private GameObject PrefabLevel4;

        [Inject]
        public ChooseLevelModel ChooseLevelModel
        {
            get;
            set;
        }

        /// <summary>
        /// Needs a PrefabSpawner on the same GameObject, and ChooseLevelModel must already be
        /// injected. It overwrites whatever prefab the spawner had, so it must run before the spawn
        /// for the choice to take effect.
        /// </summary>
        public void Apply()
        {
            var spawner = this.GetComponent<PrefabSpawner>();

            spawner.Prefab = GetPrefab();
        }

        private GameObject GetPrefab()
        {
            switch (ChooseLevelModel.ActualLevel)
            {
                case global::Assets.Scripts.Billiards.Modules.Lobby.GameConfig.LevelType.Level1:
                    return PrefabLevel1;
                case global::Assets.Scripts.Billiards.Modules.Lobby.GameConfig.LevelType.Level2:
                    return PrefabLevel2;
                case global::Assets.Scripts.Billiards.Modules.Lobby.GameConfig.LevelType.Level3:
                    return PrefabLevel3;
                case global::Assets.Scripts.Billiards.Modules.Lobby.GameConfig.LevelType.Level4:
                     return PrefabLevel4;
                // A level outside Level1 to Level4 leaves the spawner with a null prefab.
                default: return null;
            }
        }
    }
}
