/*
 * Takes the hidden offer window built by a prepare command and spawns a ShowSpecialOffer helper
 * object that decides when to display it. The offer's conditions are attached to the helper as
 * components before the bind and inject helpers run over it.
 * ShowSpecialOfferController.PrepareWindow is then called through a zero-delay DOTween call rather
 * than inline.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class ShowSpecialOfferWindowCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public GameObject Window { get; set; }

        [Inject]
        public SpecialOfferData Offer { get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjector Injector { get; set; }
        public override void Execute()
        {
            var prefab = Resources.Load<GameObject>("Prefabs/SpecialOffer/ShowSpecialOffer");
            var obj = GameObject.Instantiate(prefab);

            CheckAddCondition(obj);

            GameObjectHelper.BindInstances(obj);
            GameObjectHelper.InjectAndSpawnSubPrefabs(obj, Injector);

            DG.Tweening.DOVirtual.DelayedCall(0, () =>
            {
                obj.GetComponent<ShowSpecialOfferController>().PrepareWindow(Window);
            });
        }

        /// <summary>
        /// Only NO_WINDOWS maps to a component and other conditions are ignored; with no component
        /// attached, the helper shows the window without waiting.
        /// </summary>
        private void CheckAddCondition(GameObject obj)
        {
            foreach(var Condition in Offer.Conditions)
            {
                if(Condition == ShowSpecialOfferConditions.NO_WINDOWS)
                {
                    obj.AddComponent<CanShowNoWindowConditon>();
                }
            }
        }
    }
}
