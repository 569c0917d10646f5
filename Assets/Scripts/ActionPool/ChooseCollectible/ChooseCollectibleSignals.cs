/*
 * Signal types for the choose-collectible screen; only SwitchTabSignal carries a value, the
 * selected ChooseCollectibleTab.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    public class ShowChooseCollectibleSignal : Signal
    {
    }
    
    public class ShowChooseAvatarViewSignal : Signal
    {
    }

    public class StopNotEnoughCurrencyAnimationSignal:Signal
    {
    }
    
    public class SwitchTabSignal : Signal<ChooseCollectibleTab>
    {

    }
}
