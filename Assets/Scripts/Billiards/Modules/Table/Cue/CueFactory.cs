/*
 * Builds cue objects from one shared prefab and skins them by id. CreateCue instantiates the
 * prefab with injection and returns at once; the sprite for the id arrives later through the asset
 * manager's callback.
 */
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Helpers.ExtensionMethods;
using Assets.Scripts.Common.MVCS;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class CueFactory
    {

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        [Inject]
        public IInjector Injector { get; set; }

        private const string BASE_CUE_PREFAB_PATH = "Prefabs/Table/Shared/Cues/SimpleCue";

        public GameObject CreateCue(string id)
        {
            var cuePrefab = Resources.Load<GameObject>(BASE_CUE_PREFAB_PATH);

            var cueGameObject = cuePrefab.InstantiateWithSubPrefabs(Injector);

            var spriteChanger = cueGameObject.GetComponent<SpriteChangeableCue>();

            // The callback may run after the cue has been destroyed, and Unity's overloaded null
            // check on the component guards against that. Callers therefore get a cue whose sprite
            // can change after CreateCue returns.
            AssetManager.GetCueSpriteForCueIdAsync(id, sprite =>
            {
                if (spriteChanger != null && spriteChanger.gameObject != null)
                {
                    spriteChanger.SetSprite(sprite as Sprite);
                }
            });


            return cueGameObject;
        }
    }
}
