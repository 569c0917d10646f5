using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
    /// <summary>
    /// Shows a value on a slider; AnimateValue runs it up from the start value to the value.
    /// </summary>
    public class SliderController : MonoBehaviour
    {
        [SerializeField] private Slider Slider;

        private float startValue;
        private float value;

        public void UpdateSlider(float startValue, float value)
        {
            this.startValue = startValue;
            this.value = value;
            Slider.value = value;
        }

        public void AnimateValue(float time)
        {
            DOTween.Kill(Slider);
            Slider.value = startValue;
            DOTween.To(() => Slider.value, x => Slider.value = x, value, time).SetTarget(Slider);
        }
    }
}
