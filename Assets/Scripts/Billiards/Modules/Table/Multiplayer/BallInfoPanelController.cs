/*
 * Drives the player's ball-group indicator in the table HUD. Each change of
 * TableModel.BallsLeftPlayer redraws it: the no-group panel while PlayerBalls is NotSet, otherwise
 * a textured ball icon with an "x" count. Textures come from the asset manager using the active
 * collectible's ball view. CurrentBallType remembers the group last shown, so a single particle is
 * emitted when the shown group changes.
 */
using UnityEngine.UI;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using PoolPhysics.Balls;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.Rematch;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer
{
	public class BallInfoPanelController : StrangeBehaviour
	{
        [SerializeField]
        private MeshRenderer BallIndicator;
        [SerializeField]
        private GameObject BallCounter;
        [SerializeField]
        private GameObject BallNotSetPanel;

        [SerializeField]
        private ParticleSystem ParticleSystem;
        private Text BallCounterText;

        /// <summary>
        /// Starts as NotSet in Start. It is set to Pool when the count reaches zero, so the
        /// comparison below treats that as a change.
        /// </summary>
        private BallType CurrentBallType;

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }
        
        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }
        
        [Inject]
        public TableModel TableModel { get; set; }
        
        [Inject]
        public BilliardsAssetManager BilliardsAssetManager { get; set; }

        [Inject]
        public RematchSuccededSignal RematchSuccededSignal { get; set; }

        protected override void Start ()
        {
            base.Start ();
            CurrentBallType = BallType.NotSet;
            // BallCounter must carry a GDBitmapFont component, which is held here as Text.
            BallCounterText = BallCounter .GetComponent<GDBitmapFont>();
            TableModel.BallsLeftPlayer.ValueChanged += OnBallTypeChange;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            TableModel.BallsLeftPlayer.ValueChanged -= OnBallTypeChange;
        }

        private void OnBallTypeChange()
        {
            if (TableModel.PlayerBalls.Value != BallType.NotSet)
            {
                int ballCounterValue = TableModel.BallsLeftPlayer.Value;
                // Zero balls left shows the Black texture with no count. For example, the Snooker
                // group with 3 left shows GroupA0 and "x3"; any other group uses GroupB0.
                if (ballCounterValue == 0)
                {
                    BallIndicator.material.SetTexture("_MainTex", GetTexture("Black"));
                    BallCounterText.text = string.Empty;
                    CurrentBallType = BallType.Pool;
                }
                else
                {
                    string textureName = TableModel.PlayerBalls.Value == BallType.Snooker ? "GroupA0" : "GroupB0";
                    BallIndicator.material.SetTexture("_MainTex", GetTexture(textureName));
                    BallCounterText.text = "x" + ballCounterValue;
                }
                BallNotSetPanel.SetActive(false);
                BallCounter.SetActive(true);
                // Trace: the first change from NotSet to Snooker emits a particle and stores
                // Snooker. Reaching zero sets Pool, which differs from Snooker, so one more
                // particle is emitted and Snooker is stored again.
                if (CurrentBallType != TableModel.PlayerBalls.Value)
                {
                    ParticleSystem.Emit(1);
                    CurrentBallType = TableModel.PlayerBalls.Value;
                }
            }
            else
            {
                BallCounter.SetActive(false);
                BallNotSetPanel.SetActive(true);
            }
        }

        /// <summary>
        /// Looks up a texture by name for the ball view of the active collectible.
        /// </summary>
        private Texture GetTexture(string name)
        {
            return BilliardsAssetManager.GetByName<Texture>(name, GamestateModel.ActiveCollectible.BallView.Value);
        }
    }
}
