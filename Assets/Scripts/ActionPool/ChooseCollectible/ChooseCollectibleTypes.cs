/*
 * Lists the tabs of a collectible chooser. It also declares a handler contract whose implementers
 * start and stop an animation for insufficient currency.
 */
namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    public enum ChooseCollectibleTab
    {
        CURRENCY,
        CUES,
        AVATAR_FRAMES,
        BALLS
    }

    public interface INotEnoughCurrencyAnimationHandler
    {
        void StartNotEnoughAnimation();
        void StopNotEnoughAnimation();
    }
}
