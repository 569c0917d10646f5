/*
 * The window's content is set from outside through the Set methods before it is shown. Start hooks
 * the collect button and OnDestroy unhooks it. Pressing collect first disables the button, so a
 * second press cannot dispatch again. It then dispatches the collect signal, the counter animation
 * and the close-window request, in that order.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.BonusWindow
{
    /// <summary>
    /// Bonus window: shows the award in gold or game chips; collecting it sends the collect
    /// signal, flies the coins to the top bar counter and closes the window.
    /// </summary>
    public class BonusWindowController : StrangeBehaviour
    {
        /// <summary>
        /// These set how many coins the flight shows and how many seconds it lasts.
        /// </summary>
        private const int BONUS_ITEMS_COUNT = 10;
        private const float BONUS_ANIMATION_TIME = 1f;

        [SerializeField]
        private VocabularyTextSetter titleText;
        [SerializeField]
        private VocabularyTextSetter descriptionText;
        [SerializeField]
        private Text awardText;
        [SerializeField]
        private GameObject goldIcon;
        [SerializeField]
        private GameObject gamechipsIcon;
        [SerializeField]
        private Button collectButton;

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        /// <summary>
        /// Neither this signal nor CollectBonusSignal is injected. Both must be assigned before the
        /// button is pressed, or Collect throws a NullReferenceException when it dispatches.
        /// </summary>
        public Signal<BonusAnimationSignalVO> StartCounterBonusAnimationSignal { get; set; }

        public Signal CollectBonusSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            collectButton.onClick.AddListener(Collect);
        }

        protected override void OnDestroy()
        {
            collectButton.onClick.RemoveListener(Collect);
            base.OnDestroy();
        }

        public void SetAwardValue(string value)
        {
            awardText.text = value;
        }

        public void SetTitleIds(string ids)
        {
            titleText.IDS = ids;
        }

        public void SetDescriptionIds(string ids)
        {
            descriptionText.IDS = ids;
        }

        /// <summary>
        /// After this call exactly one of the two currency icons is active.
        /// </summary>
        public void SetUseGoldCurrency(bool useGold)
        {
            goldIcon.SetActive(useGold);
            gamechipsIcon.SetActive(!useGold);
        }

        private void Collect()
        {
            collectButton.interactable = false;
            CollectBonusSignal.Dispatch();
            // The flight starts at the button's world position and carries BONUS_ITEMS_COUNT items
            // over BONUS_ANIMATION_TIME seconds, here 10 items over 1 second.
            StartCounterBonusAnimationSignal.Dispatch(new BonusAnimationSignalVO(collectButton.transform.position, BONUS_ITEMS_COUNT, BONUS_ANIMATION_TIME));
            CloseTopWindowSignal.Dispatch();
        }
    }
}
