/*
 * Holds the state of an open profile window: the viewer's ID, the selected user's ID, the current
 * tab, and notifiable profile models for both users. Profiles arrive through
 * LoadedPlayerProfileSignal and are routed by user ID. Before a profile is published, its avatar
 * texture is replaced and loaded asynchronously.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Controllers.User.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public class PlayerProfileModelController : StrangeBehaviour, IForceInject
    {
        /// <summary>
        /// True when the selected user is the viewer.
        /// </summary>
        public bool IsMyProfile { get { return MyUserID == SelectedUserID; } }
        public int MyUserID;
        public int SelectedUserID;
        public PROFIL_TAB_TYPE Card;

        /// <summary>
        /// The viewer's own profile, filled only when it loads while another user is selected.
        /// </summary>
        public NotifiableValue<PlayerProfileModel> SecondaryPlayerProfileModel = new NotifiableValue<PlayerProfileModel>(null);
        public NotifiableValue<PlayerProfileModel> PlayerProfileModel = new NotifiableValue<PlayerProfileModel>(null);

        [Inject]
        public LoadedPlayerProfileSignal LoadedPlayerProfileSignal { get; set; }

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        /// <summary>
        /// Only stores values; it does not request profiles or raise change notifications. The IDs
        /// must be set before the profiles arrive, because routing depends on them.
        /// </summary>
        public void SetUsersID(int MyUserID, int SelectedUserID, PROFIL_TAB_TYPE Card)
        {
            this.MyUserID = MyUserID;
            this.SelectedUserID = SelectedUserID;
            this.Card = Card;
        }

        protected override void Start()
        {
            base.Start();
            LoadedPlayerProfileSignal.AddListener(UpdatePlayerProfileModel);
        }

        protected override void OnDestroy()
        {
            LoadedPlayerProfileSignal.RemoveListener(UpdatePlayerProfileModel);
            base.OnDestroy();
        }

        /// <summary>
        /// A profile for the selected user goes to PlayerProfileModel. Otherwise, a profile for the
        /// viewer goes to SecondaryPlayerProfileModel. When the viewer opens their own profile,
        /// both IDs are equal and only the first branch runs. Profiles for any other user are
        /// ignored.
        /// </summary>
        private void UpdatePlayerProfileModel(PlayerProfileModel model)
        {
            if (model.UserID == SelectedUserID)
            {
                // The avatar holder is replaced before Value is assigned, so listeners reacting to
                // ValueChanged subscribe to the new AvatarTexture.
                LoadAvatar(model);
                PlayerProfileModel.Value = model;
            }
            else if (model.UserID == MyUserID)
            {
                LoadAvatar(model);
                SecondaryPlayerProfileModel.Value = model;
            }
        }

        /// <summary>
        /// Always gives the model a fresh empty texture value. The download starts only while this
        /// object is active in the hierarchy, because coroutines cannot start on inactive objects;
        /// when inactive, the texture stays null.
        /// </summary>
        private void LoadAvatar(PlayerProfileModel model)
        {
            model.AvatarTexture = new NotifiableValue<Texture>(null);

            if(gameObject.activeInHierarchy)
                StartCoroutine(AssetManager.GetAvatar(model.UserID, model.AvatarUrl, t =>
                {
                    model.AvatarTexture.Value = t;
                }));
        }
    }
}
