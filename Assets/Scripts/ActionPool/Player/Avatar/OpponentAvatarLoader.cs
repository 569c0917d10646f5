/*
 * Fills the opponent's avatar views. While the opponent model has no avatar name, it shows a
 * random avatar and checks again every 0.2 seconds. Once a name is present, it kills the pending
 * check and binds the views to the opponent model.
 */
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.Common.Helpers;


namespace Assets.Scripts.ActionPool.Player.Avatar
{
    public class OpponentAvatarLoader : StrangeBehaviour
    {
        [Inject("OpponentPlayerInfoModel")]
        public PlayerInfoModel OpponentPlayerInfo { get; set; }
        private RandomAvatarLoader RandomAvatarLoader;
        private OpponentAvatarModelLoad OpponentAvatarModelLoader;

        protected override void Start()
        {
            base.Start();

            RandomAvatarLoader = GetComponent<RandomAvatarLoader>();
            OpponentAvatarModelLoader = GetComponent<OpponentAvatarModelLoad>();
            LoadAvatar();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            DOTween.Kill(this);
        }

        private void LoadAvatar()
        {
            if (string.IsNullOrEmpty(OpponentPlayerInfo.AvatarView.Value) && RandomAvatarLoader != null)
            {
                RandomAvatarLoader.LoadAvatar();
                // The true argument runs the retry on unscaled time, and targeting this lets
                // OnDestroy kill it.
                DOVirtual.DelayedCall(0.2f, () => LoadAvatar(), true).SetTarget(this);
            }
            else if (OpponentAvatarModelLoader != null)
            {
                DOTween.Kill(this);
                OpponentAvatarModelLoader.LoadAvatar();
            }
        }
    }
}
