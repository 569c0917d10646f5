/*
 * Builds the back face of a stake card. On Start it wires the flip-back button, enables flipping
 * and darkens the parent two-UV image. SetupRules then adds one icon-and-text row per table rule
 * that differs from the default, loading each icon by a serialized asset name.
 */
using Assets.Scripts.Billiards.App.Services.Assets;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class StakeBackController : StrangeBehaviour
    {
        [SerializeField]
        private Button flipCardButton;
        [SerializeField]
        private VerticalLayoutGroup rulesLayoutGroup;

        [SerializeField]
        private GameObject rulesPrefab;

        [Inject]
        public IAssetsRepository AssetsRepository { get; set; }

        /// <summary>
        /// These five strings are asset names passed to AssetsRepository.GetByName, not display
        /// text.
        /// </summary>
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

        private CardFlipper cardFlipper;

        /// <summary>
        /// Found on this object or a parent and cached once it is non-null. Start relies on it
        /// existing.
        /// </summary>
        public CardFlipper CardFlipper
        {
            get
            {
                if (cardFlipper == null)
                {
                    cardFlipper = GetComponentInParent<CardFlipper>();
                }

                return cardFlipper;
            }
        }

        protected override void Start()
        {
            base.Start();

            // The listener is never removed in this class, unlike the front face, which removes
            // its own in OnDestroy.
            flipCardButton.onClick.AddListener(CardFlipper.FlipToFront);
            CardFlipper.SetFlipDisabled(false);

            // Multiplies the image colour to 20% grey, taking the first ImageTwoUV found on this
            // object or a parent.
            gameObject.GetComponentInParent<ImageTwoUV>().color = new Color(0.2f, 0.2f, 0.2f);
        }

        /// <summary>
        /// Rows are added in a fixed order: blitz, constant declaration, no tricks, no ruler,
        /// declaration. Existing rows are not cleared, so a second call appends duplicates. A
        /// config with no such flags leaves the layout empty.
        /// </summary>
        public void SetupRules(TableConfigData tableConfigData)
        {
            if (tableConfigData.IsBlitz)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(blitz), "IDS_TOOLTIP_BLITZ");
            }
            if (tableConfigData.ConstantPocketDeclaration)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(constDeclaration), "IDS_TOOLTIP_CONSTANT_POCKET_DECLARATION");
            }
            if (!tableConfigData.TricksAllowed)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(noPowers), "IDS_TOOLTIP_NO_TRICKS");
            }
            if (!tableConfigData.ShowRuler)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(noRuler), "IDS_TOOLTIP_NO_AIM");
            }
            if (tableConfigData.PocketDeclaration)
            {
                AddModifier(AssetsRepository.GetByName<Sprite>(declare), "IDS_TOOLTIP_POCKET_DECLARATION");
            }
        }

        private void AddModifier(Sprite ruleSprite, string idsToAdd)
        {
            // A prefab without a RulesItem makes the next line throw.
            RulesItem itemContainerSpawn = Instantiate<GameObject>(rulesPrefab).GetComponent<RulesItem>();
            itemContainerSpawn.SetImage(ruleSprite);
            itemContainerSpawn.SetText(idsToAdd);
            // Passing false keeps the prefab's local layout values instead of its world position,
            // so the layout group can arrange the row.
            itemContainerSpawn.transform.SetParent(rulesLayoutGroup.transform, false);
        }
    }
}
