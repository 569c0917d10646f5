/*
 * Bare signal with no payload; listeners react only to the dispatch itself.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class PlayLevelUpSoundSignal : Signal
    {
	
    }
}
