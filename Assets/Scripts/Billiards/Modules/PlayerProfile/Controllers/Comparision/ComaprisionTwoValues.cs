/*
 * Colours two paired comparison readouts so that the larger value shows green, the smaller red,
 * and equal values white.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
    public class ComaprisionTwoValues : MonoBehaviour
    {
        [SerializeField] private ComparisonValueHolder ValueA;
        [SerializeField] private ComparisonValueHolder ValueB;

        [SerializeField] private Color white;
        [SerializeField] private Color green;
        [SerializeField] private Color red;

        /// <summary>
        /// Reads the numbers stored in both holders, so it should run after both have been given
        /// values through SetValue. For example, 5 against 3 makes A green and B red, and 4 against
        /// 4 makes both white.
        /// </summary>
        public void CheckValue()
        {
            var a = ValueA.Value;
            var b = ValueB.Value;

            if (a > b)
            {
                ValueA.Text.color = green;
                ValueB.Text.color = red;
            }
            else if (b > a)
            {
                ValueA.Text.color = red;
                ValueB.Text.color = green;
            }
            else
            {
                ValueA.Text.color = white;
                ValueB.Text.color = white;
            }
        }
    }
}
