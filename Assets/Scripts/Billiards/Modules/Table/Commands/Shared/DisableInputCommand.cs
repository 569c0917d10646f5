/*
 * Turns off player input by clearing InputEnabledModel.IsEnabled, without checking the turn or the
 * table state.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class DisableInputCommand : Command
    {
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        public override void Execute()
        {
            InputEnabledModel.IsEnabled = false;
        }
    }
}
