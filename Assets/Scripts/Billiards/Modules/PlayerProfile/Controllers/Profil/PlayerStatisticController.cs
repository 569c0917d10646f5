/*
 * Shows a player's identity and money (nickname, ID, coins, total winnings, country flag and
 * avatar) from a notifiable profile model. It follows both the model and that profile's avatar
 * texture, and moves its avatar subscription whenever the profile object changes.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
    public class PlayerStatisticController : MonoBehaviour
    {
        private NotifiableValue<PlayerProfileModel> model;
        /// <summary>
        /// The profile whose AvatarTexture currently has OnAvatarChanged attached; kept so the
        /// handler can be detached later.
        /// </summary>
        private PlayerProfileModel avatarSource;

        [SerializeField] private VocabularyTextSetter Nick;
        [SerializeField] private Text Gamechips;
        [SerializeField] private Text TotalWinnings;
        [SerializeField] private AvatarRawImage Avatar;
        [SerializeField] private Text ID;
        [SerializeField] private FlagImageController Flag;

        /// <summary>
        /// Write-only. Refreshes the view immediately when given a non-null holder, but the change
        /// subscription is made only in Start, so the holder has to be assigned before Start runs.
        /// </summary>
        public NotifiableValue<PlayerProfileModel> Model
        {
            set
            {
                model = value;
                if(model != null)
                    OnModelChanged();
            }
        }

        /// <summary>
        /// Throws if Model was never assigned, because model is dereferenced here.
        /// </summary>
        private void Start()
        {
            model.ValueChanged += OnModelChanged;
        }

        private void OnDestroy()
        {
            if (avatarSource != null)
                avatarSource.AvatarTexture.ValueChanged -= OnAvatarChanged;
            model.ValueChanged -= OnModelChanged;
        }

        /// <summary>
        /// Also runs when the profile becomes null; then the old avatar listener is removed and the
        /// displayed values stay as they were. Nick, Flag and TotalWinnings are required, while ID
        /// and Gamechips may be left unassigned.
        /// </summary>
        private void OnModelChanged()
        {
            if (avatarSource != null)
                avatarSource.AvatarTexture.ValueChanged -= OnAvatarChanged;
            avatarSource = model.Value;
            if (model.Value != null)
            {
                // Subscribes to the current avatar value after leaving the previous one.
                model.Value.AvatarTexture.ValueChanged += OnAvatarChanged;
                OnAvatarChanged();

                if (ID != null)
                {
                    ID.text = "ID: " + model.Value.UserID.ToString();
                }

                Nick.IDS = model.Value.Nick;

                if(Gamechips != null) Gamechips.text = GamechipsHelpers.NumberWithFormat(model.Value.Coins);
                SetTotalWonGamechips();
                Flag.SetFlag(model.Value.Country);
            }
        }

        /// <summary>
        /// Total winnings may be stored in a ComparisonValueHolder so that a comparison view can
        /// colour it against the other player's value.
        /// </summary>
        private void SetTotalWonGamechips()
        {
            var gamechips = model.Value.TotalWonCoins;
            var totalWonString = GetTotalWonText(gamechips);

            var comaprisionStatisticController = TotalWinnings.GetComponent<ComparisonValueHolder>();
            if (comaprisionStatisticController != null)
            {
                comaprisionStatisticController.SetValue(gamechips, totalWonString);
            }
            else
            {
                TotalWinnings.text = totalWonString;
            }
        }

        /// <summary>
        /// Values of one billion or more use the shorthand form; smaller values use the full
        /// formatted number.
        /// </summary>
        private static string GetTotalWonText(int gamechips)
        {
            string totalWonString;
            if (gamechips >= 1000000000)
            {
                totalWonString = GamechipsHelpers.Shorthand(gamechips);
            }
            else
            {
                totalWonString = GamechipsHelpers.NumberWithFormat(gamechips);
            }
            return totalWonString;
        }

        /// <summary>
        /// A null texture, as set while the avatar is still downloading, leaves the current image
        /// in place.
        /// </summary>
        private void OnAvatarChanged()
        {
            if(model.Value.AvatarTexture.Value != null)
                Avatar.SetCenterTexture(model.Value.AvatarTexture.Value);
        }
    }
}
