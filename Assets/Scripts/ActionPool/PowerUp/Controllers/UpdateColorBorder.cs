/*
 * Tints a slot's border by its category each time it comes out of the pool. The category comes
 * from a sibling IPowerUpCategory component, such as PowerUpSlotController.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.PowerUp.Controllers
{
    public class UpdateColorBorder : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private Image Border;
        [SerializeField]
        private Color Category0;
        [SerializeField]
        private Color Category1;
        [SerializeField]
        private Color Category2;

        private IPowerUpCategory Category;

        public void StartAfterPool()
        {
            // Looked up again on every activation, so the colour follows the model the slot holds
            // at that moment.
            Category = GetComponent<IPowerUpCategory>();
            Border.color = GetColorForCategory();
        }

        public void OnReturnToPool()
        {
            
        }

        private Color GetColorForCategory()
        {
            switch (Category.CategoryId)
            {
                case 0:
                    return Category0;
                case 1:
                    return Category1;
                case 2:
                    return Category2;
            }

            // Any category other than 0, 1 or 2 gets black.
            return Color.black;
        }
    }
}
