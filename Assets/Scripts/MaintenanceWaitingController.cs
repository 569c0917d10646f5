/*
 * Counts down a maintenance wait in real time, showing hh:mm:ss text and a slider that shrinks
 * from 1 to 0. When the time runs out it invokes the callbacks and destroys this component.
 */
using System;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class MaintenanceWaitingController : StrangeBehaviour
{
    [SerializeField] private Text TimeLeft;
    [SerializeField] private Slider Slider;

    private float secLeft;

    private float maxLeft;

    private Action OnEnd;

    public void SetLeftTime(float sec, Action OnEnd)
    {
        maxLeft = secLeft = sec;
        // += adds to the existing callbacks, so repeated calls make them accumulate.
        this.OnEnd += OnEnd;
    }

    private void Update()
    {
        if (secLeft > 0)
        {
            // Uses unscaled time, so setting timeScale to 0 does not pause the countdown.
            secLeft -= Time.unscaledDeltaTime;

            // Example: 3725.4 seconds gives min 62 and hour 1, shown as 01:02:05.
            int min = (int)secLeft / 60;
            int hour = (min / 60);

            TimeLeft.text = string.Format("{0:00}:{1:00}:{2:00}", hour, (min % 60), (secLeft % 60f));
            Slider.value = secLeft/maxLeft;
        }
        else if (OnEnd != null)
        {
            OnEnd.Invoke();
            Destroy(this);
        }
    }
}
