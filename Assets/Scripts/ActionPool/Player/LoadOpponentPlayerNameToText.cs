/*
 * Animates the opponent name label during matchmaking. Every five seconds the current text is
 * re-scrambled into itself over three seconds. A found game stops that loop and scrambles the
 * label into the opponent's nickname, and a failed search starts the loop again.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;


namespace Assets.Scripts.ActionPool.Player
{
    public class LoadOpponentPlayerNameToText : StrangeBehaviour
    {
        private DG.Tweening.Tweener NickNameAnimation;
        private Text Text;

        protected override void Start()
        {
            base.Start();
            Text = GetComponent<Text>();
            // The method is found by its name string, so renaming AnimateText silently stops the
            // loop.
            InvokeRepeating("AnimateText", 0.0f, 5.0f);
            FindGameSuccessSignal.AddListener(OnFindGameSuccessSignal);
            FindGameFailSignal.AddListener(OnFindGameFailSignal);
        }

        protected override void OnDestroy()
        {
            CancelInvoke("AnimateText");
            Text.DOKill();
            FindGameSuccessSignal.RemoveListener(OnFindGameSuccessSignal);
            FindGameFailSignal.RemoveListener(OnFindGameFailSignal);
            base.OnDestroy();
        }

        [Inject]
        public FindGameSuccessSignal FindGameSuccessSignal { get; set; }

        [Inject]
        public FindGameFailSignal FindGameFailSignal { get; set; }

        private void OnFindGameSuccessSignal(FindGameSuccessData Data)
        {
            CancelInvoke("AnimateText");
            // Stops any scramble still running on the label so it cannot overwrite the nickname.
            Text.DOKill();
            Text.DOText(Data.Nickname, 3f, false, ScrambleMode.All);
        }

        private void OnFindGameFailSignal()
        {
            InvokeRepeating("AnimateText", 0.0f, 5.0f);
        }

        private void AnimateText()
        {
            Text.DOText(Text.text, 3f, false, ScrambleMode.All);
        }
    }
}
