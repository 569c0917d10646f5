/*
 * Signal TableService dispatches with the status string taken from a rematch message.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class RematchResponseSignal : Signal<string>
    {

    }
}
