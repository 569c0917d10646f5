using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.WindowManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    public static class ButtonFactory
    {
        /// <summary>
        /// A dialog button of the option's look with the vocabulary text of ids. A click closes the top window
        /// (unless DISABLE_CLOSE_ON_CLICK), then runs the action.
        /// </summary>
        public static GameObject GetButtonWithText(ModalButtonOption option, string ids, UnityAction action, params AdditionalButtonOption[] options)
        {
            var button = Object.Instantiate(Resources.Load<GameObject>("Prefabs/ModalWindow/Buttons/" + option));
            button.GetComponentInChildren<VocabularyTextSetter>().IDS = ids;
            var onClick = button.GetComponent<Button>().onClick;
            if (!options.Contains(AdditionalButtonOption.DISABLE_CLOSE_ON_CLICK))
            {
                onClick.AddListener(button.GetComponent<CloseWindowController>().OnClick);
            }
            onClick.AddListener(action);
            return button;
        }
    }
}
