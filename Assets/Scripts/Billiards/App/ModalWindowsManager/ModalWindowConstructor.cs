/*
 * Builds a modal dialog from up to three element builders and hands it to the window system.
 * CreateModalWindow instantiates an expand panel and builds the header, content and footer objects
 * into it in that order. It then wraps the panel in a new modal window instance and dispatches
 * ShowWindowSignal with the result. The injected ShowWindowSignal must be bound before
 * CreateModalWindow is called.
 */
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS;
using strange.extensions.injector.impl;
using UnityEngine;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.pool.api;
using strange.extensions.pool.impl;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public class ModalWindowConstructor : StrangeBehaviour, IBindable
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }
        [Inject]
        public CloseTopWindowSignal CloseWindowSignal { get; set; }

        [SerializeField]
        private RectTransform ModalWindowPrefab;
        [SerializeField]
        private RectTransform ExpandPanelPrefab;

        /// <summary>
        /// Sibling order inside the frame follows the SetParent calls: header first, then content,
        /// then footer. additionalContent is parented to the window root, not to the frame.
        /// </summary>
        public void CreateModalWindow(Window windowType, DialogWindowElement header, DialogWindowElement content, DialogWindowElement footer, GameObject additionalContent = null)
        {
            GameObject frame = Instantiate(ExpandPanelPrefab.gameObject);

            GameObject headerElm = GetElementObject(header);
            GameObject contentElm = GetElementObject(content);
            GameObject actionButtonsElm = GetElementObject(footer);

            headerElm.transform.SetParent(frame.transform, false);
            contentElm.transform.SetParent(frame.transform, false);
            actionButtonsElm.transform.SetParent(frame.transform, false);

            ModalWindowController newModalWindow = Instantiate(ModalWindowPrefab).GetComponent<ModalWindowController>();
            // Must run right after Instantiate, before the controller's Start, because its
            // deferred Layout reads the panel stored here.
            newModalWindow.SetDialogueWindowFrame(frame);

            if (additionalContent != null)
            {
                additionalContent.transform.SetParent(newModalWindow.gameObject.transform, false);
            }

            ShowWindowSignal.Dispatch(new WindowContentVO(newModalWindow.gameObject, false, windowType, true, null));
        }

        /// <summary>
        /// A null element yields an empty placeholder GameObject, so the three SetParent calls
        /// never receive null and a missing section still keeps its slot.
        /// </summary>
        private GameObject GetElementObject(DialogWindowElement content)
        {
            return (content == null) ? new GameObject() : content.Create();
        }
    }
}
