/*
 * Chooses the wide or narrow profile prefab from the injected screen-width classification and
 * gives it to PlayerProfileChangeContent as its MyProfile prefab. This must run before that
 * component builds the profile tab, otherwise the serialized default is used.
 */
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil;
using Assets.Scripts.Common.Helpers;
using Modules.Configuration;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public class PlayerProfileContentSelector : StrangeBehaviour
    {
        [SerializeField] private GameObject MyProfileNarrow;
        [SerializeField] private GameObject MyProfileWide;
        [SerializeField] private PlayerProfileChangeContent Content;

        [Inject]
        public ScreenDataModel ScreenDataModel { get; set; }

        protected override void Start()
        {
            Content.MyProfile = ScreenDataModel.ScreenWidthClassification == ScreenWidthClassification.WIDE ? MyProfileWide : MyProfileNarrow;
        }
    }
}
