/*
 * Strange signal carrying a GameLogicAnswers value and an integer to listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using Model;
    using strange.extensions.signal.impl;

    public class AnsweredSignal : Signal<GameLogicAnswers, int> {}
}
