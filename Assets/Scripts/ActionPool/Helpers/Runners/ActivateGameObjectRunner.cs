/*
 * A runner that activates its own GameObject when run.
 */
using UnityEngine;

namespace Assets.Scripts.ActionPool.Helpers.Runners
{
    public class ActivateGameObjectRunner : ActionRunner
    {
        public override void Run()
        {
            gameObject.SetActive(true);
        }
    }
}
