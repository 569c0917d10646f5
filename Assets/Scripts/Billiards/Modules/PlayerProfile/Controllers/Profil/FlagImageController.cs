using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
    /// <summary>
    /// Shows the flag of a country code, loaded from Resources/Flags by the lower-case code.
    /// </summary>
    public class FlagImageController : MonoBehaviour
    {
        private const string FLAGS_PATH = "Flags/";

        [SerializeField] private Image Image;

        public void SetFlag(string country)
        {
            Image.sprite = Resources.Load<Sprite>(FLAGS_PATH + (country ?? string.Empty).ToLower());
        }
    }
}
