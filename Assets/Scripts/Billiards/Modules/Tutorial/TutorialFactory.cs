/*
 * Builds the four-step scripted tutorial once at Start and hands it to TutorialEngine. Each step
 * is a SequenceTutorialStep of actions that load a table layout, hide or show the aiming UI
 * models, fade the overlay, and wait for the player to aim, pot or tap. Actions and steps get
 * their dependencies after construction through the Inject extension and the injected IInjector.
 * Update turns mouse button 0 up and down into the TouchUp and TouchDown signals that the aim and
 * tap actions receive. Entering the MAIN_LOBBY state marks the tutorial finished, which changes
 * the start step chosen next time.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Billiards.Modules.Tutorial.Actions;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    using strange.extensions.injector.api;
    using UnityEngine;
    using UnityEngine.UI;

    public static class TutorialExtensions
    {
        /// <summary>
        /// Injects into an object inside an expression such as a collection initializer. The false
        /// argument is passed to IInjector.Inject unchanged, and the same instance is returned so
        /// the call can be chained onto a constructor.
        /// </summary>
        public static T Inject<T>(this T obj, IInjector injector )
        {
            injector.Inject(obj, false);
            return obj;
        }
    }
    public class TutorialFactory : StrangeBehaviour
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        [Inject]
        public StrengthMetterModel StrengthMetterModel { get; set; }

        [Inject]
        public PreciseAimingModel PreciseAimingModel { get; set; }

        [Inject]
        public Table.PowerUp.TablePowerUpsModel PowerUpModel { get; set; }

        [Inject]
        public SpinAimModel SpinAimModel { get; set; }

        // INSPECTOR

        [SerializeField]
        private int maxFailedAttemts = 3;

        [SerializeField] private TutorialEngine TutorialEngine;

        [SerializeField] private Image fadeOverlay;

        [SerializeField] private List<GameObject> tutorialStepIndicators;

        [SerializeField] private Transform thirdStepTappingPosition;

        [SerializeField] private GameObject welcomeNotification;
        
        [SerializeField] private GameObject thankYouNotification;


        // END INSPECTOR

        private strange.extensions.signal.impl.Signal TouchUp = new strange.extensions.signal.impl.Signal();
        /// <summary>
        /// TouchUp and TouchDown are shared by every aim and tap action in the step list; only
        /// Update dispatches them.
        /// </summary>
        private strange.extensions.signal.impl.Signal TouchDown = new strange.extensions.signal.impl.Signal();

        protected override void Start()
        {
            base.Start();
            // This is a static value on SequenceTutorialStep, so every step uses the same
            // failed-attempt limit. It is set before any step is built.
            SequenceTutorialStep.MaximumFailedAttemtps = maxFailedAttemts;
            // Both lists are read by fixed index below: table data 0 to 3 and balls 0 to 1. They
            // must keep at least those counts.
            List<HistoryData> tutorialTablesData = GetTutorialTableData();
            List<int> BallsToPot = GetBallsToPot();

            // Takes the first TapIndicator under indicator 2. Passing true includes inactive
            // children, so it is found even while that indicator is hidden. Step 3 taps it, moves
            // it to thirdStepTappingPosition, and taps it again.
            var tap1 = tutorialStepIndicators[2].GetComponentsInChildren<TapIndicator>(true)[0];

            // Order matters because GetStartStep returns a position in this list. Step 1: aim at
            // ball 8 with every aiming model hidden. Step 2: pot ball 8 using the strength meter.
            // Step 3: two taps on the power-up indicator. Step 4: precise-aim at ball 13, then pot
            // it. tutorialStepIndicators needs at least five entries, indices 0 to 4.
            TutorialEngine.TutorialSteps = new List<ITutorialStep>()
            {
                ////  * TUTORIAL STEPS *

                // => #1 Adjust Aim Tutorial
                new SequenceTutorialStep(
                    new SetupTableAction(tutorialTablesData[0]).Inject(Injector),
                    new SetObjectActiveAction(tutorialStepIndicators[0], true),
                    new SetActiveAction(false, StrengthMetterModel.IsVisible, PreciseAimingModel.IsVisible, SpinAimModel.IsVisible),
                    new AimOnBallAction(TouchUp, TouchDown, BallsToPot[0], tutorialStepIndicators[0]).Inject(Injector),
                    new FadeOutAction(fadeOverlay),
                    new SetObjectActiveAction(tutorialStepIndicators[0], false)
                ).Inject(Injector),

                // => #2 Adjust Force Tutorial
                new SequenceTutorialStep(
                    new SetupTableAction(tutorialTablesData[1]).Inject(Injector),
                    new SetActiveAction(false, PreciseAimingModel.IsVisible, SpinAimModel.IsVisible),
                    new FadeInAction(fadeOverlay),
                    new SetActiveAction(true, StrengthMetterModel.IsVisible, StrengthMetterModel.IsActive),
                    new SetObjectActiveAction(tutorialStepIndicators[1], true),
                    new PotBallAction(BallsToPot[0], tutorialStepIndicators[1]).Inject(Injector),
                    new SetObjectActiveAction(tutorialStepIndicators[1], false),
                    new FadeOutAction(fadeOverlay)
                ).Inject(Injector),

                //// => #3 Power-ups
                new SequenceTutorialStep(
                    new SetupTableAction(tutorialTablesData[2]).Inject(Injector),
                    new SetActiveAction(false, StrengthMetterModel.IsVisible, PreciseAimingModel.IsVisible, SpinAimModel.IsVisible),
                    new SetObjectActiveAction(tutorialStepIndicators[2], true),
                    new FadeInAction(fadeOverlay),
                    new TapAction(TouchUp, TouchDown, tap1),
                    new FadeOutToValueForTimeAction(tutorialStepIndicators[2], 0.5f, 1f),
                    new MoveToAction(tap1.transform, thirdStepTappingPosition.position, 1f),
                    new TapAction(TouchUp, TouchDown, tap1),
                    new SetObjectActiveAction(tutorialStepIndicators[2], false),
                    new FadeOutAction(fadeOverlay)
                ).Inject(Injector),

                //// => #4 Spins Tutorial
                new SequenceTutorialStep(
                    new SetupTableAction(tutorialTablesData[3]).Inject(Injector),
                    new SetActiveAction(false, StrengthMetterModel.IsVisible, StrengthMetterModel.IsActive, SpinAimModel.IsVisible),
                    new SetObjectActiveAction(tutorialStepIndicators[4], false),
                    new FadeInAction(fadeOverlay),
                    new SetActiveAction(true, PreciseAimingModel.IsVisible),
                    new SetObjectActiveAction(tutorialStepIndicators[3], true),
                    new AimOnBallAction(TouchUp, TouchDown, BallsToPot[1], tutorialStepIndicators[3]).Inject(Injector),
                    new SetObjectActiveAction(tutorialStepIndicators[3], false),
                    new SetActiveAction(true, StrengthMetterModel.IsVisible, StrengthMetterModel.IsActive),
                    new SetObjectActiveAction(tutorialStepIndicators[4], true),
                    new PotBallAction(BallsToPot[1], tutorialStepIndicators[4]).Inject(Injector),
                    new SetObjectActiveAction(tutorialStepIndicators[4], false)
                ).Inject(Injector)
            };

            // Must run after TutorialSteps is assigned. A finished tutorial restarts at 0;
            // otherwise it resumes after the last finished step.
            TutorialEngine.Setup(GetStartStep());

            // Removed again in OnDestroy, so the FSM does not keep calling a destroyed factory.
            this.AppStateModel.FSM.StateChanged += OnStateChanged;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.AppStateModel.FSM.StateChanged -= OnStateChanged;
        }

        private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            // Reaching the main lobby from any state finishes the whole tutorial, so the next
            // GetStartStep returns 0.
            if (e.CurrentState == AppStates.MAIN_LOBBY)
                AppTutorialModel.FinishTutorial();
        }

        private int GetStartStep()
        {
            // Example: not finished with LastFinishedStep 1 gives 2, the power-ups step. Finished
            // gives 0.
            return AppTutorialModel.TutorialFinished ? 0 : (AppTutorialModel.LastFinishedStep + 1);
        }

        private List<int> GetBallsToPot()
        {
            // These are ball ids, not a count. Ball 8 is used in steps 1 and 2, and ball 13 in
            // step 4. Each id must be placed in the matching GetTutorialTableData layout.
            List<int> count = new List<int>();
            count.Add(8);
            count.Add(13);
            return count;
        }

        private List<HistoryData> GetTutorialTableData()
        {
            // One layout per step. Each tableDescription is JSON sized to
            // PhysicsEngine.Balls.Count, so the engine's balls must exist before Start and every
            // listed id must be below that count. Unlisted balls are marked under the table.
            // Layouts 1 and 2 are identical (ball 0 and ball 8), layout 3 adds ball 6, and layout
            // 4 also adds ball 13. Alpha is passed unchanged to SetupTableAction.
            List<HistoryData> dataList = new List<HistoryData>()
            {
                new HistoryData()
                {
                    Alpha = 0.447202527480163,
                    tableDescription = new TutorialTableDescription(PhysicsEngine.Balls.Count, new TutorialBallDescription(0, -0.5010212063789368, -0.08715301752090454), new TutorialBallDescription(8, 0.9476350545883179, -0.4626385569572449)).ToString()
                },
                new HistoryData()
                {
                    Alpha = 0.233733531701632,
                    tableDescription = new TutorialTableDescription(PhysicsEngine.Balls.Count, new TutorialBallDescription(0, -0.5010212063789368, -0.08715301752090454), new TutorialBallDescription(8, 0.9476350545883179, -0.4626385569572449)).ToString()
                },
                new HistoryData()
                {
                    Alpha = -0.47594213485717773,
                    tableDescription = new TutorialTableDescription(PhysicsEngine.Balls.Count, new TutorialBallDescription(0, -0.3303501009941101, -0.01959824562072754), new TutorialBallDescription(6, -0.8861694593429565, -0.3204471969604492), new TutorialBallDescription(8, -0.6269565224647522, -0.3125852346420288)).ToString()
                },
                new HistoryData()
                {
                    Alpha = 2.49901881574123,
                    tableDescription = new TutorialTableDescription(PhysicsEngine.Balls.Count, new TutorialBallDescription(0, -0.3303501009941101, -0.01959824562072754), new TutorialBallDescription(6, -0.8861694593429565, -0.3204471969604492), new TutorialBallDescription(8, -0.6269565224647522, -0.3125852346420288), new TutorialBallDescription(13, -0.9551159143447876, -0.4625602960586548)).ToString()
                },
            };

            return dataList;
        }

        /// <summary>
        /// Polls every frame. Up is checked before down, so a release and a new press in the same
        /// frame dispatch TouchUp first.
        /// </summary>
        public void Update()
        {
            if (Input.GetMouseButtonUp(0))
            {
                TouchUp.Dispatch();
            }
            if (Input.GetMouseButtonDown(0))
            {
                TouchDown.Dispatch();
            }
        }
    }
}
