using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    /// <summary>
    /// The body of the reconnecting notice.
    /// </summary>
    public class ReconnectContentWindowElement : DialogWindowElement
    {
        public GameObject Create()
        {
            return Object.Instantiate(Resources.Load<GameObject>("Prefabs/ModalWindow/Elements/ReconnectContent"));
        }
    }
}
