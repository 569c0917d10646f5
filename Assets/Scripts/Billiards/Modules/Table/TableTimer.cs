/*
 * Shows a mm:ss turn countdown. A change to either avatar's TurnTimeLeft overwrites one shared
 * remaining time, which Update counts down locally every frame until the next change arrives. The
 * handlers are attached in Start and removed in OnDestroy.
 */
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class TableTimer : StrangeBehaviour
    {
        [Inject("PlayerAvatarModel")] public PlayerInformationModel PlayerAvatarModel { get; set; }

        [Inject("OpponentAvatarModel")] public PlayerInformationModel OpponentAvatarModel { get; set; }

        private Text textObject;
        private double remainingTime;

        protected override void Start()
        {
            base.Start();
            textObject = GetComponent<Text>();
            PlayerAvatarModel.TurnTimeLeft.ParametrizedValueChanged += onTurnTimeLeftChanged;
            OpponentAvatarModel.TurnTimeLeft.ParametrizedValueChanged += onTurnTimeLeftChanged;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PlayerAvatarModel.TurnTimeLeft.ParametrizedValueChanged -= onTurnTimeLeftChanged;
            OpponentAvatarModel.TurnTimeLeft.ParametrizedValueChanged -= onTurnTimeLeftChanged;
        }

        private void Update()
        {
            remainingTime -= Time.deltaTime;
            // Negative time shows as 00:00; for example, 125.7 s truncates to 125 and shows as
            // 02:05, and minutes are not wrapped, so 3700 s shows as 61:40.
            int seconds = (int)System.Math.Max(0, remainingTime);
            int sec = seconds % 60;
            int min = seconds / 60;
            textObject.text = string.Format("{0:D2}:{1:D2}", min, sec);
        }

        private void onTurnTimeLeftChanged(NotifiableValue<long> obj)
        {
            // The long is divided by 1000 in integer arithmetic before it is stored, so 65999
            // becomes 65.
            remainingTime = obj.Value / 1000;
        }
    }
}
