/*
 * Colors a row of step images to show tutorial progress. Each image whose index is at or below the
 * model's TutorialStep gets activeColor, and the rest get inactiveColor. It repaints once at Start
 * and again on every ValueChanged of the step value.
 */
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.injector;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TutorialStepIndicator : StrangeBehaviour
    {
        [SerializeField]
        public List<Image> steps;

        [SerializeField]
        private Color activeColor = new Color(1.0f, 1.0f, 1.0f, 1.0f );

        [SerializeField]
        private Color inactiveColor = new Color(0.7f, 0.7f, 0.7f, 1.0f);

        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }


        protected override void Start()
        {
            base.Start();
            this.TableTutorialModel.TutorialStep.ValueChanged += this.onValueChanged;
            this.UpdateStep();
        }

        protected override void OnDestroy()
        {
            // Unsubscribes before base cleanup so the model stops calling back into a destroyed
            // component.
            this.TableTutorialModel.TutorialStep.ValueChanged -= this.onValueChanged;
            base.OnDestroy();
        }

        private void onValueChanged()
        {
            UpdateStep();
        }

        private void UpdateStep()
        {
            // Compared directly with the loop index. With value 1, images 0 and 1 are active and
            // images 2 and up are inactive; a negative value leaves all of them inactive.
            var value = this.TableTutorialModel.TutorialStep;
            for (var i = 0; i < steps.Count; i++ )
            {
                if (i <= value)
                {
                    steps[i].color = this.activeColor;
                }
                else
                {
                    steps[i].color = this.inactiveColor;
                }
            }
        }
    }
}
