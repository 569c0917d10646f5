/*
 * Forwards the raw games-info message string unchanged to GamesInfoResultSignal, leaving all
 * parsing to that signal's listeners.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Models.GameModels;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class OnLoadGamesInfoMessageCommand:Command
    {
        [Inject]
        public string MessageParams{ get; set; }
        [Inject]
        public GamesInfoResultSignal GamesInfoResultSignal{ get; set; }

        public override void Execute()
        {
            GamesInfoResultSignal.Dispatch(MessageParams);
        }
    }
}
