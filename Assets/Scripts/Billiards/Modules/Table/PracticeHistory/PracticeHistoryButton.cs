/*
 * Wraps a UI button so that enabling or disabling it also dims its decal.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PracticeHistory
{
    public class PracticeHistoryButton : MonoBehaviour
    {
        [SerializeField]
        private Image decal;

        private Button button;

        private Color disabledDecalColor = new Color(0.768f, 0.921f, 1, 0.2f);
        private Color enabledDecalColor = new Color(0.768f, 0.921f, 1, 1);

        public Button Button { get { return button; } }

        protected void Awake()
        {
            // SetInteractable relies on this cached Button, so it must not be called before Awake.
            button = GetComponent<Button>();
        }

        public void SetInteractable(bool active)
        {
            button.interactable = active;
            // Only the alpha changes: 1 when active, 0.2 when not.
            decal.color = active ? enabledDecalColor : disabledDecalColor;
        }
    }
}
