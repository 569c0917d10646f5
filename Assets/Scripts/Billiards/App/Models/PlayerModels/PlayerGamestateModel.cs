/*
 * Wraps one PlayerGamestate created in the constructor and exposes its sub-models through
 * read-only pass-through properties, so callers reach social, inventory, gameplay, statistics,
 * extras and collectible data through a single injected object. The injector calls Init after it
 * has set the Injector property. Init then injects the wrapped state and its gameplay model, and
 * it would fail if called before that property is set. CleanUpModel resets a few per-session
 * values. PlayerInfo groups the same kinds of sub-models as plain settable properties.
 */
using Assets.Scripts.ActionPool.Collectible.Models;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerGamestateModel : IModelCleaner
    {
        /// <summary>
        /// Cleared by CleanUpModel, which gives the next session a clean start.
        /// </summary>
        public bool reconnected;
        private PlayerGamestate playerGamestate;
    
        public PlayerGamestateModel()
        {
            playerGamestate = new PlayerGamestate();
        }
    
        [Inject]
        public strange.extensions.injector.api.IInjector Injector { get; set; }
    
        [PostConstruct]
        public void Init()
        {
            Injector.Inject(playerGamestate);
            // The getter reads playerGamestate.PlayerGameplayModel, so this injects the gameplay
            // model held inside the same wrapped instance.
            Injector.Inject(PlayerGameplayModel);
        }
        
        /// <summary>
        /// Only winnings, the avatar URL and the reconnected flag are reset; inventory, gameplay
        /// and statistics data are left as they are.
        /// </summary>
        public void CleanUpModel()
        {
            PlayerSocialModel.Winnings = 0;
            PlayerSocialModel.AvatarURL = null;
            reconnected = false;
        }
        ////////////////////////////////////////////////////////////////////////////////////
        //--------------------------- Getters and Setters  -------------------------------//
        ////////////////////////////////////////////////////////////////////////////////////
        public PlayerGamestate PlayerGamestate { get{ return playerGamestate; } }
        /// <summary>
        /// Each getter reads through playerGamestate on every call, so a sub-model replaced inside
        /// the wrapped state is seen here at once.
        /// </summary>
        public PlayerSocialModel PlayerSocialModel { get{ return playerGamestate.PlayerSocialModel; } }
        public PlayerInventoryModel PlayerInventoryModel { get{ return playerGamestate.PlayerInventoryModel; }}
        public PlayerGameplayModel PlayerGameplayModel { get{ return playerGamestate.PlayerGameplayModel; }}
        public GameStatisticsModel GameStatisticsModel { get{ return playerGamestate.GamesStatisticsModel; }}
        public ExtrasModel ExtrasModel { get{ return playerGamestate.ExtrasModel; } }
        public ActiveCollectibleModel ActiveCollectible { get{ return playerGamestate.ActiveCollectible; } }
    }

    public class PlayerInfo
    {
        public PlayerSocialModel PlayerSocialModel { get; set; }
    
        public PlayerGameplayModel PlayerGameplayModel { get; set; }

        public PlayerInventoryModel PlayerInventoryModel { get; set; }
    
        public GameStatisticsModel  GamesStatisticsModel { get; set; } 
    
        public ExtrasModel ExtrasModel { get; set; }
        public ActiveCollectibleModel ActiveCollectible { get; set; }
    }
}
