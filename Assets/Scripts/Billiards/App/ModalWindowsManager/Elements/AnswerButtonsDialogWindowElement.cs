/*
 * Builds the dialog's answer-button row. Create instantiates the AnswerButtons prefab from
 * Resources and moves each given button under it, so the constructor's argument order becomes
 * their child order.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    /// <summary>
    /// The dialog's row of buttons, in the given order.
    /// </summary>
    public class AnswerButtonsDialogWindowElement : DialogWindowElement
    {
        private readonly GameObject[] buttons;

        public AnswerButtonsDialogWindowElement(params GameObject[] buttons)
        {
            this.buttons = buttons;
        }

        public GameObject Create()
        {
            var container = Object.Instantiate(Resources.Load<GameObject>("Prefabs/ModalWindow/Elements/AnswerButtons"));
            foreach (var button in buttons)
            {
                // Passing false keeps each button's local position, scale and rotation rather than
                // its world placement.
                button.transform.SetParent(container.transform, false);
            }
            return container;
        }
    }
}
