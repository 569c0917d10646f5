using DG.Tweening;

namespace Assets.Scripts.Common.Animations
{
    public interface IAnimation
    {
        /// <summary>
        /// Both directions default to 0.3 seconds; returning the Tweener lets callers chain or kill
        /// it.
        /// </summary>
        Tweener AnimationIn( float duration = 0.3f );

        Tweener AnimationOut( float duration = 0.3f );

    }
}
