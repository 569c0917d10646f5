using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    /// <summary>
    /// Creates the lobby scene, the last step of loading.
    /// </summary>
    public class CreateLobbyPreloaderTask : InstantiatePrefabPreloaderTask
    {
        protected override string PrefabPath
        {
            get { return ResourcePath.LOBBY + "LobbyScene"; }
        }
    }
}
