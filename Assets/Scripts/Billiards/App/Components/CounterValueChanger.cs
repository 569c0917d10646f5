using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Components
{
    /// <summary>
    /// Shows a gamechips-style amount in the Text beside it, counting to each new value. Its tweens target this
    /// component.
    /// </summary>
    public class CounterValueChanger : MonoBehaviour
    {
        [SerializeField]
        private float duration = 1f;

        private long value;

        public void SetValue(long newValue)
        {
            DOTween.Kill(this);
            DOTween.To(() => value, x => Show((long)x), newValue, duration).SetTarget(this).OnComplete(() => Show(newValue));
        }

        public void SetValueImmediatelly(long newValue)
        {
            DOTween.Kill(this);
            Show(newValue);
        }

        private void Show(long shown)
        {
            value = shown;
            GetComponent<Text>().text = GamechipsHelpers.NumberWithFormat(shown);
            foreach (var afterUpdateText in GetComponents<IAfterUpdateText>())
                afterUpdateText.AfterUpdateText();
        }
    }
}
