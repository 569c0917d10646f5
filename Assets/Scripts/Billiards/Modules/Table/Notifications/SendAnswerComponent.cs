/*
 * Sends the answer type and value set in the inspector through AnsweredSignal. OnClick also plays
 * the click sound, while SendAnswer alone sends silently, as TimedButton does when its time runs
 * out.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    public class SendAnswerComponent : StrangeBehaviour
    {
        [SerializeField]
        private GameLogicAnswers gameLogicAnswers;

        /// <summary>
        /// This value travels with gameLogicAnswers, and its meaning depends on that answer type.
        /// </summary>
        [SerializeField]
        private int answer;

        [Inject]
        public AnsweredSignal AnsweredSignal { get; set; }

        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

        public void OnClick()
        {
            SendAnswer();
            PlayButtonClickSoundSignal.Dispatch();
        }

        public void SendAnswer()
        {
            AnsweredSignal.Dispatch(gameLogicAnswers, answer);
        }
    }
}
