/*
 * StrangeIoC signal dispatching a single TournamentProgress value to its listeners.
 */
using Assets.Scripts.ActionPool.Analytics.Helper;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Signals
{
    public class TournamentProgressSignal : Signal<TournamentProgress>
    {
        
    }
}
