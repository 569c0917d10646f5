/*
 * Loads the settings window prefab and instantiates it through the shared prefab task, which binds
 * its components for injection.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    public class CreateSettingsPreloaderTask : InstantiatePrefabPreloaderTask
    {
        protected override string PrefabPath
        {
            get { return ResourcePath.SETTINGS_WINDOW; }
        }
    }
}
