/*
 * Base behaviour that decides whether an element should be active, depending on whether the
 * profile being opened belongs to the viewer. Subclasses receive the result through Action.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public class NotForMyPlayer : StrangeBehaviour
    {
        [SerializeField] private PlayerProfileModelController PlayerProfileModelController;
        [SerializeField] private PlayerTypes DisableForPlayer;

        public void OnOpenProfile(int UserID, int MyUserID)
        {
            bool ItemActive = CheckPlayer(UserID, MyUserID);
            Action(ItemActive);
        }

        protected virtual void Action(bool value)
        {}

        /// <summary>
        /// True when "viewing someone else" matches "configured for USER". With DisableForPlayer
        /// set to USER, user 7 viewing user 9 gives true and viewing self gives false; with any
        /// other setting the outcome is reversed.
        /// </summary>
        private bool CheckPlayer(int userID, int MyUserID)
        {
            return (MyUserID != userID) == (DisableForPlayer == PlayerTypes.USER);
        }
    }
}
