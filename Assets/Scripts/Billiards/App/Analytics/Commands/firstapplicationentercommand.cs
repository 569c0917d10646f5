/*
 * Counts app runs on this device: Execute waits for the next StartSessionSignal, then writes the
 * stored PlayerPrefs count plus one back to PlayerPrefs and sets it on
 * ApplicationModel.DeviceRuns.
 */
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    public class FirstApplicationEnterCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public StartSessionSignal StartSessionSignal { get; set; }

        [Inject]
        public ApplicationModel ApplicationModel { get; set; }

        public override void Execute()
        {
            // AddOnce drops the listener after its first call.
            StartSessionSignal.AddOnce(GetDeviceRunsCount);
        }

        private void GetDeviceRunsCount()
        {
            const string DEVICE_RUNS_COUNT_KEY = "DeviceRunsCount";
            int deviceRuns = PlayerPrefs.GetInt(DEVICE_RUNS_COUNT_KEY);
            // PlayerPrefs.GetInt returns 0 for a missing key, so a first run stores 1, and a
            // stored 3 becomes 4.
            if (deviceRuns == 0)
            {
                ApplicationModel.DeviceRuns = 1;
                PlayerPrefs.SetInt(DEVICE_RUNS_COUNT_KEY, 1);
            }
            else
            {
                deviceRuns++;
                ApplicationModel.DeviceRuns = deviceRuns;
                PlayerPrefs.SetInt(DEVICE_RUNS_COUNT_KEY, deviceRuns);
            }
        }
    }
}
