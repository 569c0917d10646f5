/*
 * Base for tasks that load through a Unity AsyncOperation; Progress reports that operation's
 * progress and is 0 before it is assigned.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    public abstract class AbstractPrefabPreloaderTask : AbstractPreloaderTask
    {
        protected AsyncOperation resourceRequest;

        public Object Asset
        {
            get
            {
                // Valid only once resourceRequest holds a ResourceRequest whose load has finished.
                return (resourceRequest as ResourceRequest).asset;
            }
        }

        public override float Progress => resourceRequest == null ? 0f : resourceRequest.progress;
    }
}
