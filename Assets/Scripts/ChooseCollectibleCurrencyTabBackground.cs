/*
 * Flashes the currency tab's background when a player-info message reports missing funds while
 * another tab is open. The flashing stops when any tab is chosen, because
 * ChooseCollectibleTabsController.ActiveTab dispatches StopNotEnoughCurrencyAnimationSignal. The
 * looping fade is built paused on leaving the pool and killed on return, along with both
 * listeners.
 */
using Assets.Scripts.ActionPool.ChooseCollectible;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using DG.Tweening;
using Generated.Code;
using UnityEngine;
using UnityEngine.UI;

public class ChooseCollectibleCurrencyTabBackground : StrangeBehaviour, IPoolableBehaviour
{
    [Inject]
    public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { set; get; }

    [Inject]
    public StopNotEnoughCurrencyAnimationSignal StopNotEnoughCurrencyAnimationSignal { set; get; }

    private Sequence animation;
    private Image bg;

    public void StartAfterPool()
    {
        animation = DOTween.Sequence();
        bg = GetComponent<Image>();
        // One cycle fades the alpha to 0.3 over 0.3 seconds and back to 1 over 0.2 seconds; -1
        // loops it forever.
        animation.Append(bg.DOFade(0.3f, 0.3f));
        animation.Append(bg.DOFade(1f, 0.2f));
        animation.SetLoops(-1);
        animation.Pause();

        OnLoadPlayerInfoSignal.AddListener(StartFlashing);
        StopNotEnoughCurrencyAnimationSignal.AddListener(StopFlashing);
    }

    public void OnReturnToPool()
    {
        animation.Kill();
        OnLoadPlayerInfoSignal.RemoveListener(StartFlashing);
        StopNotEnoughCurrencyAnimationSignal.RemoveListener(StopFlashing);
    }

    private void StopFlashing()
    {
        animation.Pause();
        // Pausing leaves the fade mid-cycle, so the color is reset to opaque white.
        bg.color = Color.white;
    }

    private void StartFlashing(string msg)
    {
        // A ChooseCollectibleTabsController must be in the scene; otherwise FindObjectOfType
        // returns null and this check throws.
        if (IsCurrencyError(msg) &&
            FindObjectOfType<ChooseCollectibleTabsController>().activeTab != ChooseCollectibleTab.CURRENCY &&
            !animation.IsPlaying())
        {
            animation.Play();
        }
    }

    private bool IsCurrencyError(string msg)
    {
        // Matching is by case-sensitive substring of the raw message.
        if (msg.Contains("Not enough money"))
        {
            return true;
        }
        if (msg.Contains("Insufficient Funds"))
        {
            return true;
        }

        return false;
    }
}
