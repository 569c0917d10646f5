/*
 * Reacts to a cup connection problem by showing the lost-connection window. It does so only while
 * the player service status is CONNECTED; in every other status it does nothing.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.App.Logic.Models;
using strange.extensions.command.impl;
using Gamedesire.SGS.Applogic;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    class CupConnectionIssueCommand : Command
    {
        [Inject]
        public ShowLostConnectionWindowSignal ShowLostConnectionWindowSignal { get; set; }

		[Inject]
		public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

		public override void Execute()
        {
			if (LogicConnectionStatusModel.PlayerServiceConnectionStatus == SimpleConnectionStatuses.CONNECTED)
			{
				ShowLostConnectionWindowSignal.Dispatch();
			}
        }
    }
}
