/*
 * Player profile window controller. Opening the window turns multitouch off through an injected
 * signal, and closing it turns multitouch back on. The analytics purchase place depends on whether
 * the profile model found in this object or its children is the local player's own profile.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
    public class PlayerProfileWindowController : WindowController
    {
        [Inject]
        public EnableMultitouchSignal EnableMultitouchSignal { get; set; }

        [Inject]
        public DisableMultitouchSignal DisableMultitouchSignal { get; set; }

        public override void Activate()
        {
            base.Activate();
            DisableMultitouchSignal.Dispatch();
        }

        public override void Deactivate()
        {
            EnableMultitouchSignal.Dispatch();
        }

        public override PurchasePlaces GetAnalyticsPurchasePlace()
        {
            // The first PlayerProfileModelController found in this object or its children decides:
            // IsMyProfile true gives Player_Profile, otherwise Opponent_Profile.
            if (GetComponentInChildren<PlayerProfileModelController>().IsMyProfile)
                return PurchasePlaces.Player_Profile;
            return PurchasePlaces.Opponent_Profile;
        }
    }
}
