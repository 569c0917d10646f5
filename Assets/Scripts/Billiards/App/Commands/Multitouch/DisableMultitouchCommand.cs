/*
 * Turns off multi-touch for the whole app through Unity's global Input.multiTouchEnabled flag.
 * EnableMultitouchCommand reverses it.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Commands.Multitouch
{
    public class DisableMultitouchCommand : Command
    {
        public DisableMultitouchCommand() : base()
        { }
        public override void Execute()
        {
            Input.multiTouchEnabled = false;
        }
    }
}
