/*
 * Turns multi-touch back on through Unity's global Input.multiTouchEnabled flag, undoing
 * DisableMultitouchCommand.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Commands.Multitouch
{
    public class EnableMultitouchCommand : Command
    {
        public EnableMultitouchCommand() : base()
        { }
        public override void Execute()
        {
            Input.multiTouchEnabled = true;
        }
    }
}
