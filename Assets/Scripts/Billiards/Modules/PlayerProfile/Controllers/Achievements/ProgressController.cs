using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
    /// <summary>
    /// A progress bar: Value, from 0 to 1, is the fill of its image.
    /// </summary>
    public class ProgressController : MonoBehaviour
    {
        [SerializeField] private Image Fill;

        public float Value
        {
            get { return Fill.fillAmount; }
            set { Fill.fillAmount = value; }
        }
    }
}
