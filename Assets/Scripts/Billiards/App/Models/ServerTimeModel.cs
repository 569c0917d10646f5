/*
 * Keeps an estimate of server time in Unix seconds that advances locally once per second.
 * Assigning a server timestamp to Timestamp stores the offset between local UTC seconds and that
 * value. A coroutine started in Init recomputes local time minus that offset every second, but
 * only while the app is in its post-login state. Listeners attach to the underlying value through
 * AddTickListener and RemoveTickListener.
 */
using System;
using System.Collections;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class ServerTimeModel
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        private long localTimeToServerTimeDifference;

        /// <summary>
        /// Starts from local time, and the offset stays zero until a server value is assigned.
        /// </summary>
        private NotifiableValue<long> timestamp = new NotifiableValue<long>(LocalTimestamp);

        [PostConstruct]
        public void Init()
        {
            CoroutineRunner.StartCoroutine(Tick());
        }

        public long Timestamp
        {
            get { return timestamp.Value; }
            set
            {
                timestamp.Value = value;
                // Example: local 1000 and server 990 give a difference of 10, so a later tick at
                // local 1005 yields 995.
                localTimeToServerTimeDifference = LocalTimestamp - (long)timestamp;
            }
        }

        private static long LocalTimestamp
        {
            get { return (long)DateTime.UtcNow.Subtract(UnixEpoch).TotalSeconds; }
        }

        private IEnumerator Tick()
        {
            while (true)
            {
                yield return new WaitForSeconds(1f);
                // Outside the post-login state the value stops advancing, and listeners get no
                // ticks.
                if (AppStateModel.IsInPostLoginState)
                {
                    timestamp.Value = LocalTimestamp - localTimeToServerTimeDifference;
                }
            }
        }

        public void AddTickListener(Action action)
        {
            timestamp.ValueChanged += action;
        }

        public void RemoveTickListener(Action action)
        {
            timestamp.ValueChanged -= action;
        }
    }
}
