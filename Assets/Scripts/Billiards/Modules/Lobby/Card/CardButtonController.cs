using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    /// <summary>
    /// The button that picks a card's stake.
    /// </summary>
    public class CardButtonController : MonoBehaviour
    {
        [SerializeField]
        private Button button;

        public void SetButtonInteractable(bool interactable)
        {
            button.interactable = interactable;
        }
    }
}
