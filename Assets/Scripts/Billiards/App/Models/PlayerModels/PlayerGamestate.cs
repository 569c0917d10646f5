/*
 * Player gamestate that creates its sub-models with new in the constructor, then injects
 * dependencies into the inventory model after its own injection completes.
 */
using Assets.Scripts.ActionPool.Collectible.Models;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerGamestate : PlayerInfo
    {
        public PlayerGamestate()
        {
            PlayerGameplayModel = new PlayerGameplayModel();
            PlayerInventoryModel = new PlayerInventoryModel();
            PlayerSocialModel = new PlayerSocialModel();
            GamesStatisticsModel = new GameStatisticsModel();
            ExtrasModel = new ExtrasModel();

            ActiveCollectible = new ActiveCollectibleModel();
        }

        [Inject]
        public IInjector Injector { get; set; }

        /// <summary>
        /// PostConstruct runs after the injector sets Injector. The inventory model was created
        /// with new outside the container, so its dependencies are injected here.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            Injector.Inject(PlayerInventoryModel, false);
        }
    }
}
