/*
 * Keeps one power-up slot's icon in step with its model and reports clicks upward. Setting
 * PowerUpModel.Value fires the change event that Awake subscribed to, and that redraws the icon
 * through the sibling UpdatePowerUpIcon. A click plays the button sound and passes the model's
 * type to OnClickAction. The selected or unselected look is set from outside through UpdateView,
 * which hands off to the sibling PowerUpSlotUpdateView.
 */
using System;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.signal.impl;


namespace Assets.Scripts.ActionPool.PowerUp.Controllers
{
    internal class PowerUpSlotController : StrangeBehaviour, IPowerUpCategory, IPoolableBehaviour
    {
        public Action<PowerUpType> OnClickAction;
        private PowerUpSlotUpdateView View;
        private UpdatePowerUpIcon Icon;
        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }
        public NotifiableValue<PowerUpModel> PowerUpModel = new NotifiableValue<PowerUpModel>(default(PowerUpModel));

        public int CategoryId
        {
            get { return PowerUpModel.Value.Category; }
            // Assignments are ignored, so the category always comes from the current model.
            set { }
        }

        protected override void Awake()
        {
            base.Awake();
            View = GetComponent<PowerUpSlotUpdateView>();
            Icon = GetComponent<UpdatePowerUpIcon>();
            // Subscribing here, before any model is assigned, means every later value set redraws
            // the icon; OnDestroy removes the handler.
            PowerUpModel.ParametrizedValueChanged += OnPowerUpChange;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PowerUpModel.ParametrizedValueChanged -= OnPowerUpChange;
        }

        public void StartAfterPool()
        {
            Icon.UpdatePowerUp(PowerUpModel.Value);
        }

        public void OnReturnToPool()
        {

        }

        private void OnPowerUpChange(NotifiableValue<PowerUpModel> obj)
        {
            Icon.UpdatePowerUp(obj.Value);
        }

        public void OnClick()
        {
            // With no subscriber, a click plays no sound and does nothing else.
            if (OnClickAction != null)
            {
                PlayButtonClickSoundSignal.Dispatch();
                OnClickAction(PowerUpModel.Value.Id);
            }

        }

        public void UpdateView(bool enable)
        {
            View.UpdateView(enable);
        }


    }
}
