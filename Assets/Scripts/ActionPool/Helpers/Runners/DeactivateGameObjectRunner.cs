/*
 * A runner that deactivates its own GameObject when run.
 */
using UnityEngine;

namespace Assets.Scripts.ActionPool.Helpers.Runners
{
    public class DeactivateGameObjectRunner : ActionRunner
    {
        public override void Run()
        {
            gameObject.SetActive(false);
        }
    }
}
