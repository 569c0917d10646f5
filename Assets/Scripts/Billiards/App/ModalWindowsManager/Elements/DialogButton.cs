using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    /// <summary>
    /// The switch of a dialog button's Button.
    /// </summary>
    public class DialogButton : MonoBehaviour, IInteractable
    {
        public bool Interactable
        {
            get { return GetComponent<Button>().interactable; }
            set { GetComponent<Button>().interactable = value; }
        }
    }
}
