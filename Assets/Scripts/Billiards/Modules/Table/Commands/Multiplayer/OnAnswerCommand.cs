/*
 * Forwards an answer to the table service, casting the injected GameLogicAnswers group to its
 * integer value and sending it with the injected answer.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class OnAnswerCommand : Command
    {
        [Inject]
        public GameLogicAnswers Group { get; set; }
        [Inject]
        public int Answer { get; set; }
        [Inject]
        public TableService TableService { get; set; }

        public override void Execute()
        {
            TableService.SendAnswer((int)Group, Answer);
        }
    }
}
