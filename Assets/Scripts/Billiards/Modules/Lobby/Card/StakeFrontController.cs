/*
 * Builds the front face of a stake card and keeps it in step with the card's state. It sets the
 * title, the level-lock ribbon and the tournament prize. It also adds a row of rule icons, each of
 * which flips the card to its back, as the question-mark button does. The flipper, button and
 * image controllers are found lazily on this object or its parents and shared by Start, OnDestroy
 * and the setters. SetModifiers hides the question mark when no icons were added.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class StakeFrontController : StrangeBehaviour
    {
        [SerializeField]
        private Button questionMarkButton;
        [SerializeField]
        private Text gameTitleText;
        [SerializeField]
        private GameObject levelRequiredRibbon;
        [SerializeField]
        private VocabularyTextSetter levelRequiredText;
        [SerializeField]
        private VerticalLayoutGroup modifiersLayoutGroup;

        [SerializeField]
        private GameObject modifierPrefab;

        /// <summary>
        /// Icons are loaded through this manager by the serialized asset names below.
        /// </summary>
        [Inject]
        public BilliardsAssetManager AssetsRepository { get; set; }

        [SerializeField]
        private string blitz;
        [SerializeField]
        private string constDeclaration;
        [SerializeField]
        private string noPowers;
        [SerializeField]
        private string noRuler;
        [SerializeField]
        private string declare;

        [SerializeField]
        private GameObject title;

        [SerializeField]
        private GameObject cupPrize;
        [SerializeField]
        private VocabularyTextSetter cupPrizeText;

        [SerializeField]
        private GameObject playersOnlineGO;

        private CardFlipper cardFlipper;
        /// <summary>
        /// These three lookups search this object and its ancestors and cache only non-null
        /// results; a missing component gives null and fails at the first call made through it.
        /// </summary>
        public CardFlipper CardFlipper
        {
            get
            {
                if (cardFlipper == null)
                {
                    cardFlipper = gameObject.GetComponentInParent<CardFlipper>();
                }

                return cardFlipper;
            }
        }

        private CardButtonController cardButton;
        public CardButtonController CardButton
        {
            get
            {
                if (cardButton == null)
                {
                    cardButton = gameObject.GetComponentInParent<CardButtonController>();
                }

                return cardButton;
            }
        }

        private CardImageController cardImage;
        public CardImageController CardImage
        {
            get
            {
                if (cardImage == null)
                {
                    cardImage = gameObject.GetComponentInParent<CardImageController>();
                }
                return cardImage;
            }
        }

        protected override void Start()
        {
            base.Start();

            questionMarkButton.onClick.AddListener(CardFlipper.FlipToBack);
            // Passing false turns flipping back on for the card.
            CardFlipper.SetFlipDisabled(false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Only the question-mark listener is removed; the listeners added to modifier icons
            // live on their own objects.
            questionMarkButton.onClick.RemoveListener(CardFlipper.FlipToBack);
        }

        public void SetGameStakeTitle(string title)
        {
            gameTitleText.text = title;
        }

        public void SetLevelRequirement(int levelRequired)
        {
            // The level is appended after the localized text with a leading space; for level 10
            // the suffix is " 10".
            levelRequiredText.Set("IDS_UNLOCK_AT_LEVEL", new AppendTextFormater(string.Empty, " {0}", levelRequired));
        }

        /// <summary>
        /// True shows a playable card with its title, players-online view and interactable button.
        /// False shows the unlock ribbon, greys the image and blocks clicks.
        /// </summary>
        public void SetRibbonVisibility(bool gameStakeEnabled)
        {
            levelRequiredRibbon.SetActive(!gameStakeEnabled);
            CardImage.SetCardAvaliability(gameStakeEnabled);
            CardButton.SetButtonInteractable(gameStakeEnabled);
            title.SetActive(gameStakeEnabled);

            playersOnlineGO.SetActive(gameStakeEnabled);
        }

        /// <summary>
        /// Uses the same flags and order as the back face's rules, but adds icons only. Repeated
        /// calls append more icons.
        /// </summary>
        internal void SetModifiers(TableConfigData tableConfigData)
        {
            if(tableConfigData.IsBlitz)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(blitz));
            }
            if(tableConfigData.ConstantPocketDeclaration)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(constDeclaration));
            }
            if(!tableConfigData.TricksAllowed)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(noPowers));
            }
            if(!tableConfigData.ShowRuler)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(noRuler));
            }
            if (tableConfigData.PocketDeclaration)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(declare));
            }

            // Counts every child of the layout group, including any placed in the prefab, so the
            // question mark is hidden only when the group is completely empty.
            if (modifiersLayoutGroup.transform.childCount == 0)
            {
                questionMarkButton.gameObject.SetActive(false);
            }
        }

        internal void SetTournamentPrize(int realPrize)
        {
            cupPrize.SetActive(true);
            // The prize goes through GamechipsHelpers.NumberWithFormat before the " {0}" suffix is
            // appended after the IDS_PRIZE text.
            cupPrizeText.Set("IDS_PRIZE", new AppendTextFormater(string.Empty, " {0}", Common.Helpers.GamechipsHelpers.NumberWithFormat(realPrize)));
        }

        private void AddModifier(Sprite modifierSprite)
        {
            // The prefab needs both an Image and a Button component, or the next lines throw.
            GameObject itemContainerSpawn = Instantiate<GameObject>(modifierPrefab);
            itemContainerSpawn.GetComponent<Image>().sprite = modifierSprite;
            itemContainerSpawn.GetComponent<Button>().onClick.AddListener(CardFlipper.FlipToBack);
            itemContainerSpawn.transform.SetParent(modifiersLayoutGroup.transform, false);
        }
    }
}
