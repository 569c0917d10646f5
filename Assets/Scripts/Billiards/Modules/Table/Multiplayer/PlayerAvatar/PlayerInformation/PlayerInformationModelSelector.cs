/*
 * Initializer that hands one of two named injected models to every ISetPlayerModel under a spawned
 * object. Each receives the player's model when the serialized isPlayer is set, otherwise the
 * opponent's.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation
{
    public class PlayerInformationModelSelector : StrangeBehaviour, IInitializer
    {
        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }

        [Inject("OpponentAvatarModel")]
        public PlayerInformationModel OpponentAvatarModel { get; set; }

        [SerializeField]
        private bool isPlayer;

        public int InitializeOrder { get; set; }

        public void Initialize(GameObject spawnedObject)
        {
            ISetPlayerModel[] settablePlayers = spawnedObject.GetComponentsInChildren<ISetPlayerModel>();

            // The IsPlayer flags are written on every call, before any consumer's Model setter
            // runs and reads them.
            PlayerAvatarModel.IsPlayer = true;
            OpponentAvatarModel.IsPlayer = false;

            foreach (ISetPlayerModel player in settablePlayers)
            {
                player.Model = isPlayer ? PlayerAvatarModel: OpponentAvatarModel;
            }
        }
    }
}
