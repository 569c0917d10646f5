/*
 * Instantiates the lobby's top bar prefab through the shared prefab task, so its bindable
 * components can be injected afterwards.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    public class CreateTopBarPreloaderTask : InstantiatePrefabPreloaderTask
    {
        protected override string PrefabPath
        {
            get { return ResourcePath.LOBBY + "TopBar"; }
        }
    }
}
