using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    /// <summary>
    /// The card face image; in the engine its mesh carries a second UV set for the card shader.
    /// </summary>
    public class ImageTwoUV : Image
    {
    }
}
