using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    /// <summary>
    /// A waiting indicator, built with the injector so that its views are injected.
    /// </summary>
    public class IndicatorWindowElement : DialogWindowElement
    {
        private readonly IInjector injector;

        public IndicatorWindowElement(IInjector injector)
        {
            this.injector = injector;
        }

        public GameObject Create()
        {
            return GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>("Prefabs/ModalWindow/Elements/Indicator"), injector);
        }
    }
}
