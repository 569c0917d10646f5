/*
 * Shows one of two images depending on a Toggle's state: the active image when it is on, and the
 * inactive image when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public class ReplaceImageOnToggle : MonoBehaviour
    {
        [SerializeField] private Image InactiveImage;
        [SerializeField] private Image ActiveImage;

        private Toggle Toggle;

        /// <summary>
        /// When there is no Toggle on this object, nothing is subscribed and the images keep their
        /// editor state. Otherwise the current state is applied at once, so the images match before
        /// the first change.
        /// </summary>
        public void Start()
        {
            Toggle = GetComponent<Toggle>();
            if (Toggle)
            {
                Toggle.onValueChanged.AddListener(OnChangeValue);
                OnChangeValue(Toggle.isOn);
            }
        }

        public void OnDestroy()
        {
            if (Toggle)
            {
                Toggle.onValueChanged.RemoveListener(OnChangeValue);
            }
        }

        /// <summary>
        /// Both images must be assigned; exactly one of them is enabled after each call.
        /// </summary>
        public void OnChangeValue(bool active)
        {
            if (active)
            {
                InactiveImage.enabled = false;
                ActiveImage.enabled = true;
            }
            else
            {
                InactiveImage.enabled = true;
                ActiveImage.enabled = false;
            }
        }
    }
}
