/*
 * Offers the show and hide concede-mark calls that GameplayAvatarController makes on its assigned
 * view.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;


namespace Assets.Scripts.ActionPool.Player.Avatar
{
    public class GameplayAvatarActionsViewController : StrangeBehaviour
    {
        public void ShowConcedeMark()
        {
        }

        public void HideConcedeMark()
        {
        }
    }
}
