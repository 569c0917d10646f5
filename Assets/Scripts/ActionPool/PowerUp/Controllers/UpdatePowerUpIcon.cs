/*
 * Fills a slot's icon and cost label from a power-up model. The sprite is fetched from
 * DynamicSprite by the name that GetPowerUpImage gives the type.
 */
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.PowerUp.Controllers
{
    public class UpdatePowerUpIcon : StrangeBehaviour
    {
        [Inject]
        public DynamicSprite DynamicSprite { get; set; }

        [SerializeField]
        private Image Icon;

        [SerializeField]
        private Text cost;

        public void UpdatePowerUp(PowerUpModel type)
        {
            if (Icon != null)
            {
                Icon.sprite = DynamicSprite.GetSprityBy(type.Id.GetPowerUpImage());
            }

            if (cost != null)
            {
                cost.text = type.Cost.ToString();
            }

            // NONE, or any type whose numeric value is 4 or more, hides the cost's parent object
            // and makes the slot's button non-interactable.
            if (type.Id == PowerUpType.NONE || (int)type.Id >= 4)
            {
                if (cost != null)
                {
                    cost.transform.parent.gameObject.SetActive(false);
                }
                // Expects a Button on the same GameObject.
                GetComponent<Button>().interactable = false;
            }
           
        }
    }
}
