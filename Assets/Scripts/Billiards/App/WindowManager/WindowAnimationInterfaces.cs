/*
 * Internal window contracts: two return DOTween Tweeners for the in and out animations, and two
 * are parameterless hooks named for after each animation.
 */
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    interface IAfterWindowAnimationIn
    {
        void AfterAnimationIn();
    }

    interface IAfterWindowAnimationOut
    {
        void AfterAnimationOut();
    }

    interface IWindowAnimationIn
    {
        Tweener AnimationIn();
    }

    interface IWindowAnimationOut
    {
        Tweener AnimationOut();
    }
}
