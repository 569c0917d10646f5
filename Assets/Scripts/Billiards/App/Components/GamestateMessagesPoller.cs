using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Components
{
    /// <summary>
    /// Handles the gamestate connection's queued messages and events once per frame, on the main thread, as the
    /// table and cup controllers do for their connections.
    /// </summary>
    public class GamestateMessagesPoller : StrangeBehaviour
    {
        [Inject]
        public IMessageHandler MessageHandler { get; set; }

        private void Update()
        {
            if (MessageHandler != null)
                MessageHandler.PollMessages();
        }
    }
}
