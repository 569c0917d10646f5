using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    /// <summary>
    /// Creates the modal window constructor first, so later tasks can show dialogs.
    /// </summary>
    public class CreateModalWindowPreloaderTask : InstantiatePrefabPreloaderTask
    {
        protected override string PrefabPath
        {
            get { return ResourcePath.MODAL_WINDOW; }
        }
    }
}
