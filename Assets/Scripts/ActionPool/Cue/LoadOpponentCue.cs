/*
 * Shows the opponent's cue in CueImage and redraws it whenever the opponent's cue id changes.
 * While that id is still empty, it shows a random cue and checks again every 0.2 seconds. Once an
 * id is known, it hands over to LoadOpponentCueToImage.
 */
using Assets.Scripts.ActionPool.Player;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Cue
{
    public class LoadOpponentCue : StrangeBehaviour
    {
        [Inject("OpponentPlayerInfoModel")]
        public PlayerInfoModel OpponentPlayerInfo { get; set; }

    [SerializeField]
        private Image CueImage;

        private LoadRandomCueToImage RandomCueLoader;
        private LoadOpponentCueToImage OpponentCueLoader;
        protected override void Start()
        {
            base.Start();
            OpponentPlayerInfo.Cue.ValueChanged += LoadCue;
            RandomCueLoader = GetComponent<LoadRandomCueToImage>();
            OpponentCueLoader = GetComponent<LoadOpponentCueToImage>();
            LoadCue();
        }

        protected override void OnDestroy()
        {
            OpponentPlayerInfo.Cue.ValueChanged -= LoadCue;
            base.OnDestroy();
        }

        void LoadCue()
        {
            // Falls to the opponent loader when the id is set or when no random loader sits on
            // this object; if neither loader exists, nothing is drawn.
            if (string.IsNullOrEmpty(OpponentPlayerInfo.Cue.Value) && RandomCueLoader != null)
            {
                RandomCueLoader.LoadCue(CueImage);
                DOVirtual.DelayedCall(0.2f, LoadCue);
            }
            else if (OpponentCueLoader != null)
            {
                OpponentCueLoader.LoadCue(CueImage);
            }
        }
    }
}
