/*
 * Plain signal without any payload, serving purely as a notification to listeners.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class MakeShootSignal : Signal
    {

    }
}
