/*
 * Parameterless signal that TableService dispatches right after applying a received strike.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class AfterShootSignal : Signal
    {

    }
}
