using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
    /// <summary>
    /// Scratch card prizes from the game config; Version is sent back when a card is requested.
    /// </summary>
    public class ScratchModel
    {
        public int Version { get; set; }
        public List<ScratchReward> Rewards { get; private set; }

        public ScratchModel()
        {
            Rewards = new List<ScratchReward>();
        }

        public void Reset()
        {
            Version = 0;
            Rewards.Clear();
        }
    }
}
