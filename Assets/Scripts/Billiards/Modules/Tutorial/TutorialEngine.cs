/*
 * Walks the table through TutorialSteps by index. Setup announces the start, and StartStep
 * publishes the index to the table model and starts that step. The step's Finished callback
 * records the step in the app model, signals it and starts the next one, until the index passes
 * the list and the end signal goes out.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    /// <summary>
    /// Runs the tutorial steps in order from the given one, saving each finished step, and signals
    /// the start, every finished step and the end.
    /// </summary>
    public class TutorialEngine : StrangeBehaviour
    {
        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }

        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        [Inject]
        public TutorialStartedSignal TutorialStartedSignal { get; set; }

        [Inject]
        public TutorialStepEndedSignal TutorialStepEndedSignal { get; set; }

        [Inject]
        public TutorialEndedSignal TutorialEndedSignal { get; set; }

        public List<ITutorialStep> TutorialSteps { get; set; }

        private int currentStep = -1;

        public void Setup(int startStep)
        {
            TutorialStartedSignal.Dispatch(startStep);
            AppTutorialModel.TutorialReady = true;
            StartStep(startStep);
        }

        private void StartStep(int step)
        {
            // A start index at or past the count, e.g. 5 with five steps, ends the tutorial
            // without running any step.
            if (step >= TutorialSteps.Count)
            {
                currentStep = -1;
                TutorialEndedSignal.Dispatch();
                return;
            }

            currentStep = step;
            TableTutorialModel.TutorialStep.Value = step;
            TutorialSteps[step].Finished = OnStepFinished;
            TutorialSteps[step].Start();
        }

        private void OnStepFinished(ITutorialStep step)
        {
            // Uses the engine's own currentStep, not the step passed in, to name which step ended.
            AppTutorialModel.FinishStep(currentStep);
            TutorialStepEndedSignal.Dispatch(currentStep);
            StartStep(currentStep + 1);
        }

        protected override void OnDestroy()
        {
            // Stopping the running step keeps its later callbacks from reaching this destroyed
            // engine.
            if (currentStep >= 0)
            {
                TutorialSteps[currentStep].Stop();
            }
            base.OnDestroy();
        }
    }
}
