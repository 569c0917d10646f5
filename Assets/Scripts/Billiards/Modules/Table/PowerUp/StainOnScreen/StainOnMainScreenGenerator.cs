/*
 * Scatters four stains over this object when another player uses a stain-type power-up. It
 * subscribes to PowerUpUsedSignal in Start and unsubscribes in OnDestroy. It ignores signals from
 * the local player; StainOnAvatar shows those on the opponent's avatar instead.
 */
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp.StainOnScreen
{
    public class StainOnMainScreenGenerator : StrangeBehaviour
    {
        [Inject]
        public PowerUpsConfigModel PowerUpsModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public PowerUpUsedSignal PowerUpUsedSignal { get; set; }

        [SerializeField]
        private GameObject StainPrefab;

        protected override void Start()
        {
            base.Start();
            PowerUpUsedSignal.AddListener(onPowerUpUse);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PowerUpUsedSignal.RemoveListener(onPowerUpUse);
        }

        private void onPowerUpUse(PowerUpUsedVO obj)
        {
            // These are half-extents: stains land anywhere from -550 to 550 in x and from -300 to
            // 300 in y, in local units.
            var rectSize = new Vector2(550, 300);

            if (PlayerGamestateModel.PlayerSocialModel.ID != obj.PlayerId)
            {
                if (obj.PowerUpId == PowerUpType.STAINS || obj.PowerUpId == PowerUpType.MOCK1 || obj.PowerUpId == PowerUpType.MOCK3)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        float randomX = Random.Range(-rectSize.x, rectSize.x);
                        float randomY = Random.Range(-rectSize.y, rectSize.y);
                        float randomDelay = Random.Range(0f, 2f);
                        float randomScale = Random.Range(0.75f, 1.5f);

                        var newPrefab = Instantiate(StainPrefab);
                        var stainOnMainScreenScript = newPrefab.GetComponent<StainOnMainScreen>();
                        // Each stain's duration is the STAINS ActiveTime over 1000 plus its own
                        // random delay of 0 to 2 s, so the four stains get different durations.
                        stainOnMainScreenScript.ShowStain(PowerUpsModel.GetPowerUp(PowerUpType.STAINS).ActiveTime / 1000 + randomDelay);

                        newPrefab.transform.localPosition = new Vector3(randomX, randomY, newPrefab.transform.localPosition.z);
                        newPrefab.transform.localScale = new Vector3(randomScale, randomScale, randomScale);

                        // The world position is not kept, so the random position and scale set
                        // above count as local to this object.
                        newPrefab.transform.SetParent(gameObject.transform, false);
                    }
                }
            }
        }
    }
}
