/*
 * Parameterless signal with no payload, dispatched by listeners elsewhere.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class RefreshResultButtonsSignal : Signal
    {
    }
}
