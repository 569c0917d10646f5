/*
 * Sets a pooled avatar frame item's shadow image when it leaves the pool. GetIcon ignores the
 * model it receives and always loads the sprite named "Shadow0" from BilliardsAssetManager, so
 * every frame item gets the same shadow.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
    public class AvatarFrameShadowController : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public BilliardsAssetManager BilliardsAssetManager { get; set; }
        
        [SerializeField]
        private Image Icon;
        
        [SerializeField]
        private CollectibleItemModelController ModelController;
        
        public void StartAfterPool()
        {
            Icon.sprite = GetIcon(ModelController.Model.Value);
        }

        //-------------------------------------------

        public void OnReturnToPool()
        {
        }
        
        //-------------------------------------------

        public Sprite GetIcon(Collectible.CollectibleItemConfigModel model)
        {
            // The sprite is looked up by name on each call; nothing is cached.
            return BilliardsAssetManager.GetByName<Sprite>("Shadow0");
        }
        
        
    }
}
