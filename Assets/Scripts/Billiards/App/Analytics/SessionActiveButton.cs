/*
 * Attached to a UI button, it stores the button's serialized ButtonID, lowercased, in the shared
 * SessionActiveButtonModel when clicked. It does so only if no click is already held there. The
 * model clears itself five seconds after being set, so a later click within that window is
 * ignored.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Analytics
{
    public class SessionActiveButton : StrangeBehaviour
    {
        [Inject]
        public SessionActiveButtonModel SessionActiveButtonModel { get; set; }

        [SerializeField]
        private ButtonID ButtonID;

        Button button;
        
        protected override void Start()
        {
            base.Start();
            // Needs a Button on the same GameObject; without one, GetComponent returns null and
            // the AddListener call throws.
            button = GetComponent<Button>();
            button.onClick.AddListener(() => { OnClick(); });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (button)
            {
                button.onClick.RemoveListener(OnClick);
            }
        }

        void OnClick()
        {
            if (SessionActiveButtonModel.ClickedButton == string.Empty)
                SessionActiveButtonModel.ClickedButton = ButtonID.ToString().ToLower();
        }
    }
}
