/*
 * Shows a player's level as text. It follows the Level value of whichever PlayerInformationModel
 * it is given and redraws whenever that value changes.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar
{
    public class LevelController : MonoBehaviour, ISetPlayerModel
    {
        [SerializeField]
        private Text level;

        private PlayerInformationModel model;

        public PlayerInformationModel Model
        {
            set
            {
                // The old model's handler is removed before the model is replaced,
                // and the text is set at once.
                RemoveListener();
                model = value;
                AddListener();
                SetLevel();
            }
        }

        /// <summary>
        /// Must run only after model is set: RemoveListener tolerates a null model, but this method
        /// does not.
        /// </summary>
        private void AddListener()
        {
            model.Level.ValueChanged += SetLevel;
        }

        private void RemoveListener()
        {
            if (model != null)
            {
                model.Level.ValueChanged -= SetLevel;
            }
        }

        private void SetLevel()
        {
            // A fresh model's level of 0 shows as "0".
            level.text = model.Level.Value.ToString();
        }
    }
}
