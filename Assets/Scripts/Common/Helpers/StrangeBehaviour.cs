/*
 * Base class for injected behaviours here. It derives from the StrangeIoC View but gives Awake an
 * empty body, so the View's own Awake work does not run.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Common.Helpers
{
    public class StrangeBehaviour : View
    {
        protected override void Awake()
        {

        }
    }
}
