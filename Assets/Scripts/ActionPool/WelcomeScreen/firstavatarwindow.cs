/*
 * Runs the window where the player picks a first avatar. On Start it blocks top-bar input, zeroes
 * the currency counters and has the avatar list build its entries, passing each one through
 * ConfigureAvatarField as it spawns. Only avatars found in the player's table items stay
 * clickable. Clicking one marks the first-avatar choice as done in the extras service and model,
 * closes all windows and asks for the next uncompleted welcome action.
 */
using Assets.Scripts.ActionPool.ChooseCollectible.Items;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class FirstAvatarWindow : StrangeBehaviour
    {
        [SerializeField] private ChooseAvatarViewController ChooseAvatarViewController;
        
        [Inject] public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }
        [Inject] public CheckForUncompletedWelcomeActionsSignal CheckForUncompletedWelcomeActionsSignal {get; set;}
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject] public IPlayerService PlayerService { get; set; }
        [Inject] public ShowFirstAvatarSelectWindowSignal ShowFirstAvatarSelectWindowSignal {get;set;}

        [Inject] public BlockTopBarInputSignal BlockTopBarInputSignal { get; set; }
        [Inject] public GoldCountChangedSignal GoldCountChangedSignal { get; set; }
        [Inject] public GamechipsCountChangedSignal GamechipsCountChangedSignal { get; set; }
        [Inject] public SetCountersToZeroSignal SetCountersToZeroSignal { get; set; }

        [Inject] public ExtrasService ExtrasService { get; set; }
        
        protected override void Start()
        {
            base.Start();
            
            BlockTopBarInputSignal.Dispatch(true);
            SetCountersToZeroSignal.Dispatch();
            // Subscribed before GenerateAvatarsView so that every object spawned during generation
            // reaches ConfigureAvatarField.
            ChooseAvatarViewController.afterSpawnAction += ConfigureAvatarField;
            ChooseAvatarViewController.GenerateAvatarsView();

            
        }

        private void ConfigureAvatarField(GameObject obj)
        {
            // Ownership is decided by whether the inventory's table items contain the model held
            // by the spawned object's CollectibleItemModelController.
            bool playerHasThatItem = PlayerGamestateModel.PlayerInventoryModel.TableItems.Value.Contains(obj.GetComponent<CollectibleItemModelController>().Model);
            if (!playerHasThatItem)
            {
                // Unowned avatars stay listed, but their button is disabled.
                obj.GetComponentInChildren<Button>().interactable = false;
            }
            else
            {
                obj.GetComponentInChildren<CollectibleItemNewIconController>().ForceHideIcon();
                obj.GetComponentInChildren<Button>().onClick.AddListener(() => { CloseWindow(); });
            }
        }
        
        public void CloseWindow()
        {
            // The flag is persisted and mirrored in the model before the check signal fires, so
            // its listeners see the choice as made.
            ExtrasService.SetKey("didChooseFirstAvatar", true);
            PlayerGamestateModel.ExtrasModel.DidChooseFirstAvatar = true;
            CloseAllWindowsSignal.Dispatch();
            CheckForUncompletedWelcomeActionsSignal.Dispatch();
        }
    }
}
