/*
 * Starts a rematch by delegating to the injected IRematchService; this command reads no state and
 * checks nothing.
 */
using Assets.Scripts.Billiards.App.Services.RematchService;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class TryRematchCommand : Command
    {
        [Inject]
        public IRematchService rematchService { get; set; }

		public override void Execute()
		{
			rematchService.Rematch();
		}
    }
}
