/*
 * Translates gameplay cue state and match signals into motion of a CueView. Start subscribes to
 * the cue model's angle, force and spin values, to the move start, move end, shoot and reset
 * signals, and to ball dragging and the view's proximity flag; OnDestroy removes each of them.
 * Every handler checks the component's enabled flag, so a disabled controller still receives
 * events but ignores them. EnabledCue and DisabledCue switch that flag from outside, and OnMoveEnd
 * switches it off after a move.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.MVCS;
using DG.Tweening;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    using UnityEngine;

    public class CuePlayingController : StrangeBehaviour
    {
        [Inject]
        public GameplayCueModel Model { get; set; }
        [Inject]
        public MoveStartSignal MoveStarted { get; set; }
        [Inject]
        public DragModel DragModel { get; set; }
        [Inject]    
        public MoveEndSignal MoveEnd { get; set; }
        [Inject]
        public ResetSignal Reset { get; set; }
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject]
        public ShootSignal Shoot { get; set; }
        [Inject]
        public AfterShootSignal AfterShootSignal { get; set; }
        [Inject]
        public PreciseAimingModel AimingModel { get; set; }

        [SerializeField]
        private CueView cueView;

        /// <summary>
        /// Found among the children in Start and toggled together with the cue in EnabledCue and
        /// DisabledCue, so those two methods need Start to have run.
        /// </summary>
        private PowerShotController PowerComet;

        protected override void Start()
        {
            base.Start();

            // Places the cue at zero force, which CueView.setForce maps to local X -0.3.
            this.cueView.setForce(0,.1f);

            this.Model.AlphaChanged += this.OnAlphaChanged;
            this.Model.Force.ValueChanged += this.OnForceChanged;
            this.Model.HitX.ValueChanged += this.OnHitXValueChanged;
            this.MoveStarted.AddListener(this.OnMoveStarted);
            this.MoveEnd.AddListener(this.OnMoveEnd);
            this.Shoot.AddListener(this.OnShoot);
            this.Reset.AddListener(this.OnReset);

            this.DragModel.IsBallBeingDragged.ValueChanged += this.onBallBeingDragged;

            PowerComet = GetComponentInChildren<PowerShotController>();

            this.cueView.IsNextToWhiteBall.ValueChanged += this.onValueChanged;

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.Model.AlphaChanged -= this.OnAlphaChanged;
            this.Model.Force.ValueChanged -= this.OnForceChanged;
            this.Model.HitX.ValueChanged -= this.OnHitXValueChanged;
            this.MoveStarted.RemoveListener(this.OnMoveStarted);
            this.MoveEnd.RemoveListener(this.OnMoveEnd);
            this.Shoot.RemoveListener(this.OnShoot);
            this.Reset.RemoveListener(this.OnReset);
            this.DragModel.IsBallBeingDragged.ValueChanged -= this.onBallBeingDragged;
            this.cueView.IsNextToWhiteBall.ValueChanged -= this.onValueChanged;
        }

        void onValueChanged()
        {
            // Mirrors the view's proximity flag into the input model, so input can depend on the
            // cue resting against the white ball.
            if (enabled)
            {
                InputEnabledModel.IsCueNextToBall.Value = this.cueView.IsNextToWhiteBall.Value;
            }
        }

        /// <summary>
        /// While the white ball is dragged the cue moves clear; on release it returns to the ball's
        /// new position.
        /// </summary>
        void onBallBeingDragged()
        {
            if (enabled)
            {
                if (DragModel.IsBallBeingDragged.Value)
                {
                    this.cueView.RetractCue();
                }
                else
                {
                    this.cueView.PutCueNextToWhiteBall();
                }
            }
        }

        private void OnShoot(string shootParams)
        {
            if (enabled)
            {
                // The sequence disables input first, plays the strike, and only then dispatches
                // AfterShootSignal, so nothing reacts to the shot before the cue has visibly
                // struck. Input is not re-enabled here.
                Sequence sequence = DOTween.Sequence();
                sequence.AppendCallback(() =>
                {
                    InputEnabledModel.IsEnabled = false;
                });
                sequence.Append(cueView.ShootAnimation());
                sequence.AppendCallback(ShootFunction);
            }
        }
        
        private void ShootFunction()
        {
            this.AfterShootSignal.Dispatch();
        }

        private void OnForceChanged()
        {
            if (enabled)
            {
                this.cueView.setForce(Model.Force);
            }
        }

        private void OnAlphaChanged()
        {
            if (enabled)
            {
                // Model.Alpha is in radians and CueView works in degrees; for example 1.5708 rad
                // becomes about 90 degrees.
                double angle = Mathf.Rad2Deg * Model.Alpha;
                // During precise aiming the rotation is applied with zero duration, so the cue
                // follows the input exactly; otherwise it eases over the view's default 0.3
                // seconds.
                if (this.AimingModel.IsBeingAimed.Value)
                {
                    this.cueView.aimToAngle(angle, 0);
                }
                else
                {
                    this.cueView.aimToAngle(angle);
                }
            }
        }

        private void OnHitXValueChanged()
        {
            if (enabled)
            {
                this.cueView.setHitPosition((float)Model.HitX);
            }
        }

        private void OnMoveEnd()
        {
            if (enabled)
            {
                this.cueView.RetractCue();
                // Disabling here turns every later signal into a no-op until EnabledCue runs
                // again.
                this.enabled = false;
            }
        }

        /// <summary>
        /// Brings the cue back to the ball with zero force and re-aims it at the current angle; the
        /// aim comes after PutCueNextToWhiteBall because that call kills running tweens on the
        /// transform.
        /// </summary>
        private void OnMoveStarted()
        {
            if (enabled)
            {
                this.cueView.PutCueNextToWhiteBall();
                this.cueView.setForce(0);
                this.cueView.aimToAngle(Model.Alpha * Mathf.Rad2Deg);
            }
        }

        private void OnReset()
        {
            if (enabled)
            {
                this.cueView.PutCueNextToWhiteBall();
            }
        }
        /// <summary>
        /// Enables the component before calling OnReset, since OnReset does nothing while disabled.
        /// </summary>
        public void EnabledCue()
        {
            enabled = true;
            this.PowerComet.enabled = true;
            this.OnReset();
        }

        /// <summary>
        /// Points the cue to -90 degrees and moves it off the table, then disables it; the tweens
        /// keep running because DOTween drives them independently of this component.
        /// </summary>
        public void DisabledCue()
        {
            cueView.aimToAngle(-90, 0.5f);
            cueView.PutCueOffTheTable();
            this.PowerComet.enabled = false;
            enabled = false;
        }
    }
}
