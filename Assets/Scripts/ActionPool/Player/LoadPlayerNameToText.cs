/*
 * Writes the local player's nickname from the social model into the Text on this object once at
 * Start; later nickname changes are not shown.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.ActionPool.Player
{
    public class LoadPlayerNameToText : StrangeBehaviour
    {
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        protected override void Start()
        {
            base.Start();
            GetComponent<Text>().text = PlayerGamestateModel.PlayerSocialModel.Nickname;
        }
    }
}
