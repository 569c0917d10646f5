/*
 * Toggles one tab's Background object: Active hides it and Deactive shows it, so the selected tab
 * is the one without a background.
 */
using UnityEngine;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    public class ChooseCollectibleTabController : MonoBehaviour
    {
        [SerializeField]
        private GameObject Background;

        public void Active()
        {
            Background.SetActive(false);
        }

        public void Deactive()
        {
            Background.SetActive(true);
        }
    }
}
