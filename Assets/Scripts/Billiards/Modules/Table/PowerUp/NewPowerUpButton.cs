/*
 * Drives one power-up button tied to the TablePowerUpsModel slot chosen by CategoryId. Each frame,
 * Update reads the slot to show cooldown, cost and icon, lowers the button when the player cannot
 * afford it, and sets interactability and disabled materials. A press dispatches
 * TryToUsePowerUpSignal with this player's ID and the slot's current power-up. When
 * PowerUpUsedSignal reports that power-up used by this player, the button spawns the cost text and
 * sends an analytics event. CategoryId must be set before Update or OnPressed runs.
 */
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using PowerModel = Assets.Scripts.Billiards.Modules.Table.PowerUp.PowerUpModel;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class NewPowerUpButton : StrangeBehaviour, IPowerUpCategory
    {
        [Inject]
        public TablePowerUpsModel TablePowerUpsModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public TryToUsePowerUpSignal TryToUsePowerUp { get; set; }

        [Inject]
        public PowerUpUsedSignal PowerUpUsed { get; set; }

        [Inject]
        public Assets.Scripts.ActionPool.Analytics.AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public DynamicSprite DynamicSprite { get; set; }

        /// <summary>
        /// This is the key passed to TablePowerUpsModel.GetPowerUpSlot, and it is assigned from
        /// outside.
        /// </summary>
        public int CategoryId { get; set; }

        private Button button;

        [SerializeField]
        private Text CostLabel;

        [SerializeField]
        private Image CostIcon;

        [SerializeField]
        private Image CostBackground;

        [SerializeField]
        private PowerUpUsedTextSpawner textSpawner;

        [SerializeField]
        private Text Label;

        [SerializeField]
        private Image baseImage;

        [SerializeField]
        private Image timeImage;

        [SerializeField]
        private Material DisabledMaterial; 

        /// <summary>
        /// Recorded in Start. The unaffordable offset is always applied to this value, so it never
        /// builds up over frames.
        /// </summary>
        private Vector3 startPosition;

        protected override void Awake()
        {
            base.Awake();
            this.button = this.GetComponent<Button>();
        }

        protected override void Start()
        {
            base.Start();
            PowerUpUsed.AddListener(OnPowerUpUsed);
            this.startPosition = this.transform.localPosition;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PowerUpUsed.RemoveListener(OnPowerUpUsed);
        }

        /// <summary>
        /// Events from other players, or for a power-up other than the one this slot holds now, are
        /// ignored.
        /// </summary>
        private void OnPowerUpUsed(PowerUpUsedVO obj)
        {
            var powerUpSlot = this.TablePowerUpsModel.GetPowerUpSlot(this.CategoryId);
            if (obj.PlayerId == PlayerGamestateModel.PlayerSocialModel.ID)
            {
                if (obj.PowerUpId == powerUpSlot.CurrentPowerUp.Value.Id)
                {
                    // A use marked UsedBroke spawns no floating cost text, but the analytics event
                    // is still sent.
                    if (!obj.UsedBroke)
                    {
                        this.textSpawner.SpawnText(
                            powerUpSlot.CurrentPowerUp.Value.Cost.ToString());
                    }
                    SendPowerUseEvent(obj.PowerUpId.ToString(), powerUpSlot.CurrentPowerUp.Value.Cost);
                }
            }
        }

        private void SendPowerUseEvent(string power, int price)
        {
            // The uninstall timestamp is sent empty, and the chip balance is truncated to int.
            var unistallTimestamp = string.Empty;
            var level = ChooseLevelModel.ActualLevel.ToString();
            var chipsBalance = (int) PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value; 
            AnalyticsEvents.SendPowerUseEvent(
                power,
                price,
                unistallTimestamp,
                level,
                chipsBalance);
        }

        /// <summary>
        /// The request is sent without checking cost or cooldown here.
        /// </summary>
        public void OnPressed()
        {
            var powerUpSlot = this.TablePowerUpsModel.GetPowerUpSlot(this.CategoryId);
            this.TryToUsePowerUp.Dispatch(new PowerUpUsedVO()
            {
                PlayerId = PlayerGamestateModel.PlayerSocialModel.ID,
                PowerUpId = powerUpSlot.CurrentPowerUp.Value.Id
            });
        }

        public void Update()
        {
            var slot = this.TablePowerUpsModel.GetPowerUpSlot(this.CategoryId);

            // Cooldown
            if (slot.GetRemainingTime() > 0)
            {
                this.timeImage.fillAmount = slot.GetRemainingTimePercent();
                Label.text = ((int)slot.GetRemainingTime()) + "s";
            }
            else if (slot.GetRemainingRounds() > 0)
            {
                this.timeImage.fillAmount = 1;
                Label.text = slot.GetRemainingRounds().ToString();
            }
            else
            {
                timeImage.fillAmount = 0;
                Label.text = string.Empty;
            }

            // The player can afford the power-up when the game-chip balance is at least its cost.
            // In TRAINING the button stays in place either way.
            var hasAmountAvailable = PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips >= slot.CurrentPowerUp.Value.Cost;

            if (hasAmountAvailable || AppStateModel.FSM.CurrentState == AppStates.TRAINING)
            {
                this.transform.localPosition = startPosition;
            }
            else
            {
                // A button the player cannot afford drops 180 units below its start position.
                this.transform.localPosition = startPosition + new Vector3(0, -180, 0);
            }
            // Cost
            var canUse = slot.IsActive() && hasAmountAvailable || AppStateModel.FSM.CurrentState == AppStates.TRAINING;
            this.CostLabel.text = slot.CurrentPowerUp.Value.Cost.ToString();
            button.interactable = canUse;
            this.baseImage.sprite = this.DynamicSprite.GetSprityBy(slot.CurrentPowerUp.Value.Id.GetPowerUpImage());
            // Null restores the default UI material; otherwise all three images use
            // DisabledMaterial.
            var material = canUse ? null : DisabledMaterial;
            this.baseImage.material = material;
            this.CostIcon.material = material;
            this.CostBackground.material = material;
        }
    }
}
