/*
 * Swaps the profile window's content area between tab prefabs (profile, achievements, cues,
 * comparison, loading) with a fade-out and fade-in on the content's CanvasGroup. A change to the
 * selected player's profile model triggers OnModelChanged, which picks the content from Model.Card
 * and then syncs the tab toggles. Each Prepare method fades out, and only in the fade's completion
 * callback does it clear the content, instantiate the prefab, inject it, hand it the relevant
 * model and fade back in. Because every fade first kills any running tween on the same
 * CanvasGroup, a newer tab switch cancels an older one before its completion callback runs, so
 * only the latest content gets built.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public class PlayerProfileChangeContent : StrangeBehaviour
    {
        /// <summary>
        /// Shared profile state: the viewer and selected user IDs, the current tab, and the two
        /// profile models.
        /// </summary>
        [SerializeField] private PlayerProfileModelController Model;
        [SerializeField] public GameObject Loading;
        [SerializeField] public GameObject MyProfile;
        [SerializeField] public GameObject Achievements;
        [SerializeField] public GameObject MyCues;
        [SerializeField] public GameObject Comparision;
        [SerializeField] private GameObject Content;
        /// <summary>
        /// Cached in Start; both fade methods use it as their tween target.
        /// </summary>
        private CanvasGroup CanvasGroupContent;

        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ProfileContentChange ProfileContentChange { get; set; }

        protected override void Start()
        {
            base.Start();
            // Subscribes to the selected user's profile only, so content is rebuilt when that
            // profile arrives or changes, not when the viewer's own profile loads.
            Model.PlayerProfileModel.ValueChanged += OnModelChanged;
            CanvasGroupContent = Content.GetComponent<CanvasGroup>();
        }

        protected override void OnDestroy()
        {
            Model.PlayerProfileModel.ValueChanged -= OnModelChanged;
            base.OnDestroy();
        }

        /// <summary>
        /// Cues are shown only on the viewer's own profile, and comparison only on someone else's
        /// profile. Comparison requested on one's own profile falls back to the Profile tab and
        /// rewrites Model.Card. Cues requested for another user build nothing new, but the toggle
        /// for that card is still switched on.
        /// </summary>
        private void OnModelChanged()
        {
            if (Model.Card == 0) PrepareMyProfile(true);
            else if (Model.Card == PROFIL_TAB_TYPE.Achievements) PrepareAchievements(true);
            else if (Model.Card == PROFIL_TAB_TYPE.MyCues)
            {
                if (Model.MyUserID == Model.SelectedUserID)
                {
                    PrepareMyCues(true);
                }
            }
            else if (Model.Card == PROFIL_TAB_TYPE.Comparision)
            {
                if (Model.MyUserID != Model.SelectedUserID)
                {
                    PrepareComparision(true);
                }
                else
                {
                    Model.Card = PROFIL_TAB_TYPE.Profile;
                    PrepareMyProfile(true);
                }
            }

            // Assumes the order of child Toggles, including inactive ones, matches the numeric
            // values of PROFIL_TAB_TYPE, because the card value is used as the index. The whole
            // group is cleared before the chosen toggle is activated and switched on.
            var allToggles = this.GetComponentsInChildren<Toggle>(true);
            allToggles[(int)Model.Card].group.SetAllTogglesOff();
            allToggles[(int)Model.Card].gameObject.SetActive(true);
            allToggles[(int)Model.Card].isOn = true;
        }

        private void RemoveAllContentChildrens()
        {
            // Iterates backwards over children; Destroy takes effect at the end of the frame, so
            // the prefab created right after is the only child that remains.
            for (int i = Content.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(Content.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Parents the instance with worldPositionStays set to false so it keeps its prefab-local
        /// layout, passes it through InjectAndSpawnSubPrefabs with this injector, and forces unit
        /// scale.
        /// </summary>
        private GameObject CreateAndInjectContent(GameObject prefab)
        {
            var guiObject = Instantiate(prefab);
            guiObject.transform.SetParent(Content.transform, false);
            guiObject.InjectAndSpawnSubPrefabs(Injector);
            guiObject.transform.localScale = new Vector3(1, 1, 1);
            return guiObject;
        }

        /// <summary>
        /// Unlike the tab methods, this clears content immediately and only fades in, with no
        /// fade-out and no ProfileContentChange dispatch.
        /// </summary>
        public void PrepareLoading()
        {
            RemoveAllContentChildrens();
            CreateAndInjectContent(Loading);
            AnimationIn();
        }

        /// <summary>
        /// Does nothing when active is false. The model is assigned right after instantiation,
        /// before the new components' Start runs, so their Start-time subscriptions find it set.
        /// </summary>
        public void PrepareMyProfile(bool active)
        {
            if (active)
            {
                AnimationOut().OnComplete(() =>
                {
                    RemoveAllContentChildrens();
                    var go = CreateAndInjectContent(MyProfile);
                    go.GetComponent<PlayerStatisticController>().Model = Model.PlayerProfileModel;
                    go.GetComponent<GameStatisticsAnimationController>().Model = Model.PlayerProfileModel;
                    AnimationIn();
                });
            }
        }

        public void PrepareAchievements(bool active)
        {
            if (active)
            {
                AnimationOut().OnComplete(() =>
                {
                    RemoveAllContentChildrens();
                    var go = CreateAndInjectContent(Achievements);

                    var achievementsController = go.GetComponent<AchievementsController>();

                    achievementsController.PlayerProfile = Model.PlayerProfileModel;
                    AnimationIn();
                });
            }
        }

        public void PrepareMyCues(bool active)
        {
            if (active)
            {
                 AnimationOut().OnComplete(() =>
                {
                    RemoveAllContentChildrens();
                    CreateAndInjectContent(MyCues);
                    AnimationIn();
                });
            }
        }

        /// <summary>
        /// Passes the whole model controller so the comparison view can read both the viewer's and
        /// the selected user's profiles.
        /// </summary>
        public void PrepareComparision(bool active)
        {
            if (active)
            {
                 AnimationOut().OnComplete(() =>
                {
                    RemoveAllContentChildrens();
                    var go = CreateAndInjectContent(Comparision);

                    var comparisionControler = go.GetComponent<ComparisionPlayersController>();
                    comparisionControler.Model = Model;
                    AnimationIn();
                });
            }
        }

        /// <summary>
        /// Kills any tween on the CanvasGroup first so two fades never fight over alpha.
        /// DOTween.Kill without completion also drops that tween's OnComplete callback.
        /// </summary>
        private Tweener AnimationIn(float time = 0.3F)
        {
            DOTween.Kill(CanvasGroupContent);
            return DOTween.To(() => CanvasGroupContent.alpha, x => CanvasGroupContent.alpha = x, 1, time).SetTarget(CanvasGroupContent);
        }

        /// <summary>
        /// Dispatches ProfileContentChange at the start of every fade-out, before the old content
        /// is removed.
        /// </summary>
        private Tweener AnimationOut(float time = 0.3F)
        {
            ProfileContentChange.Dispatch();
            DOTween.Kill(CanvasGroupContent);
            return DOTween.To(() => CanvasGroupContent.alpha, x => CanvasGroupContent.alpha = x, 0, time).SetTarget(CanvasGroupContent);
        }
    }
}
