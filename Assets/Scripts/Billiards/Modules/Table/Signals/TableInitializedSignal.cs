/*
 * Parameterless signal; listeners receive no data when it is dispatched to them.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class TableInitializedSignal : Signal
    {

    }
}
