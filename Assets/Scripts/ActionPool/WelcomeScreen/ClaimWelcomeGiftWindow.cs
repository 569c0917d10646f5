/*
 * Onboarding window that gives out the welcome gift with a short effect sequence. The top bar's
 * input is blocked while the window is open. Claiming the gift saves the received flag through
 * ExtrasService and in the model, turns off the warm-up bonus flag, and starts a coroutine. The
 * coroutine plays three particle bursts with sounds, using the coin, gem and heart materials.
 * After each burst it updates the matching currency display, with pauses of 1.5, 1.5 and 1 second.
 * It then closes the windows, unblocks the top bar and runs the onboarding check again.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class ClaimWelcomeGiftWindow : StrangeBehaviour
    {
        [SerializeField] private Material coins;
        [SerializeField] private Material gem;
        [SerializeField] private Material heart;
        [SerializeField] private ParticleSystem giftBlast;
        
        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        [Inject]
        public CheckForUncompletedWelcomeActionsSignal CheckForUncompletedWelcomeActionsSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public ShowFirstAvatarSelectWindowSignal ShowFirstAvatarSelectWindowSignal { get; set; }

        [Inject]
        public BlockTopBarInputSignal BlockTopBarInputSignal { get; set; }

        [Inject]
        public GoldCountChangedSignal GoldCountChangedSignal { get; set; }

        [Inject]
        public GamechipsCountChangedSignal GamechipsCountChangedSignal { get; set; }

        [Inject]
        public ExtrasService ExtrasService { get; set; }

        [Inject]
        public SoundSystem SoundSystem { get; set; }

        [Inject]
        public DynamicSprite DynamicSprite { get; set; }

        protected override void Start()
        {
            base.Start();
            // This block is released only at the end of CollectGiftSequence.
            BlockTopBarInputSignal.Dispatch(true);
        }

        /// <summary>
        /// The received flag is set before the sequence starts, so the check that runs at the end
        /// moves past the gift step.
        /// </summary>
        public void ClaimGift()
        {
            ExtrasService.SetKey("didReceiveWelcomeGift", true);
            PlayerGamestateModel.ExtrasModel.DidReceiveWelcomeGift = true;
            // Disables the pressed button so the gift cannot be claimed a second time, when the
            // click left it selected.
            GameObject selectedObject = EventSystem.current.currentSelectedGameObject;
            if (selectedObject != null) selectedObject.GetComponent<Button>().interactable = false;
            PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus = false;

            StartCoroutine(CollectGiftSequence());
        }

        /// <summary>
        /// Each burst reuses the same particle system, so its renderer's material is switched
        /// before every Emit call. The whole sequence lasts about 4 s.
        /// </summary>
        private IEnumerator CollectGiftSequence() {
            ParticleSystemRenderer rend = giftBlast.GetComponent<ParticleSystemRenderer>();
            
            rend.material = coins;
            giftBlast.Emit(20);
            SoundSystem.PlaySound("tc_jingle5", 1f, 0f, 0f);
            // The current chip and gold totals are dispatched, and the top bar counters, which
            // were zeroed before the window opened, show these values.
            GamechipsCountChangedSignal.Dispatch((long)PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips);
            yield return new WaitForSeconds(1.5f); 

            rend.material = gem;
            giftBlast.Emit(20);
            SoundSystem.PlaySound("tc_jingle5", 1f, 0f, 0f);
            GoldCountChangedSignal.Dispatch((long)PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold);
            yield return new WaitForSeconds(1.5f);

            rend.material = heart;
            giftBlast.Emit(5);
            SoundSystem.PlaySound("tc_jingle5", 1f, 0f, 0f);
            // Hearts are refreshed by writing their current Value into ForcedValue.
            PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.ForcedValue = PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.Value;
            yield return new WaitForSeconds(1f);

            // The windows are closed and input is restored before the check runs again, because
            // the check may open the next window or enable the lobby top bar.
            CloseAllWindowsSignal.Dispatch();
            BlockTopBarInputSignal.Dispatch(false);
            this.CheckForUncompletedWelcomeActionsSignal.Dispatch();
        }
    }
}
