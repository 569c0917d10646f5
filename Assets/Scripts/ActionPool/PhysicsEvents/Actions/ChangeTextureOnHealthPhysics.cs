/*
 * Shows a damage texture that follows the health of the object's OnHealthChangedFacade. It starts
 * on the last texture in healthTextures and reselects one on each health change or board update.
 * The list should run from most damaged to full health.
 */
using System.Collections.Generic;
using Assets.Scripts.ActionPool.PhysicsEvents.Facades;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using ActionPool.Editor;

namespace Assets.Scripts.ActionPool.PhysicsEvents.Actions
{
    [RequireComponent(typeof(OnHealthChangedFacade))]
    public class ChangeTextureOnHealthPhysics : StrangeBehaviour
    {
        [SerializeField]
        private List<Texture> healthTextures;

        [SerializeField]
        private EditorHealth health;

        /// <summary>
        /// Index of the texture currently applied, kept so the material is only touched when the
        /// index changes.
        /// </summary>
        private int currentTexture;

        private OnHealthChangedFacade facade;

        [Inject]
        public UpdateBoardSignal UpdateBoardSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            facade = GetComponent<OnHealthChangedFacade>();
            facade.OnEventAction += OnHealthChanged;
            var renderer =  GetComponent<Renderer>();
            renderer.material.mainTexture = healthTextures[healthTextures.Count - 1];
            currentTexture = healthTextures.Count - 1;
            UpdateBoardSignal.AddListener(UpdateBoard);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UpdateBoardSignal.RemoveListener(UpdateBoard);
            facade.OnEventAction -= OnHealthChanged;
        }

        /// <summary>
        /// A board update can set health without a health event, so the texture is reselected here
        /// too.
        /// </summary>
        void UpdateBoard(JSON json)
        {
            OnHealthChanged();
        }

        void OnHealthChanged()
        {
            // Health fraction scaled onto the list indices. With 4 textures and starting value 10,
            // 5 hit points give floor(0.5 * 3) = 1 and 10 give 3. Results below zero are raised to
            // 0.
            var percentage = facade.HitPoints / (float)health.GetStartingValue();
            var textureIndex = Mathf.FloorToInt(percentage * (healthTextures.Count - 1));
            textureIndex = Mathf.Max(0, textureIndex);

            if (currentTexture != textureIndex)
            {
                GetComponent<Renderer>().material.mainTexture = healthTextures[textureIndex];
                currentTexture = textureIndex;
            }
        }
    }
}
