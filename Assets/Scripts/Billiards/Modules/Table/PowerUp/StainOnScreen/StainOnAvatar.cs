/*
 * Puts one stain on the opponent's avatar when the local player uses a stain-type power-up. It
 * listens to PowerUpUsedSignal from Start until OnDestroy. Each time, it checks who used the
 * power-up against both the local player and the owner of this avatar. StainOnMainScreenGenerator
 * covers the other side and stains the local screen when an opponent uses these power-ups.
 */
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp.StainOnScreen
{
    public class StainOnAvatar : StrangeBehaviour, ISetPlayerModel
    {
        [SerializeField]
        private GameObject StainPrefab;

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public PowerUpsConfigModel PowerUpsModel { get; set; }

        [Inject]
        public PowerUpUsedSignal PowerUpUsedSignal { get; set; }

        
        public PlayerInformationModel Model { get; set; }

        protected override void Start()
        {
            base.Start();
            PowerUpUsedSignal.AddListener(onPowerUpUse);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (PowerUpUsedSignal != null)
            {
                PowerUpUsedSignal.RemoveListener(onPowerUpUse);
            }
        }

        private void onPowerUpUse(PowerUpUsedVO obj)
        {
            if (obj.PowerUpId == PowerUpType.STAINS || obj.PowerUpId == PowerUpType.MOCK1 || obj.PowerUpId == PowerUpType.MOCK3)
            {
                // This runs only when the local player used the power-up and this avatar belongs
                // to someone else. Model must be set before such a signal arrives.
                if (PlayerGamestateModel.PlayerSocialModel.ID == obj.PlayerId && (int)Model.UserID != obj.PlayerId)
                {
                    float randomDelay = Random.Range(0f, 2f);
                    float randomScale = Random.Range(0.25f, 0.5f);
                    var newPrefab = Instantiate(StainPrefab);
                    var stainOnMainScreenScript = newPrefab.GetComponent<StainOnMainScreen>();
                    // The duration comes from the STAINS config even for MOCK1 and MOCK3. It is
                    // ActiveTime divided by 1000, milliseconds as TablePowerUpsModel treats it,
                    // plus a random delay of 0 to 2 s.
                    stainOnMainScreenScript.ShowStain(PowerUpsModel.GetPowerUp(PowerUpType.STAINS).ActiveTime / 1000 + randomDelay);
                    newPrefab.transform.localPosition = new Vector3(0, 0, newPrefab.transform.localPosition.z);
                    newPrefab.transform.localScale = new Vector3(randomScale, randomScale, randomScale);
                    // The world position is not kept, so the centred position and the 0.25–0.5
                    // scale apply relative to the avatar.
                    newPrefab.transform.SetParent(gameObject.transform, false);
                }
            }
        }
    }
}
