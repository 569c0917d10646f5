/*
 * Destroying this object also destroys the top object of its hierarchy, and every branch under it.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{
    public class RemoveRootOnDestroy : StrangeBehaviour
    {
        protected override void OnDestroy()
        {
            GameObject.Destroy(transform.root.gameObject);
            base.OnDestroy();
        }
    }
}
