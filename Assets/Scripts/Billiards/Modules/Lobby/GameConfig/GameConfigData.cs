using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Lobby.GameConfig
{
    /// <summary>
    /// The tables of one game, keyed by stake.
    /// </summary>
    public class GameConfigData
    {
        public Dictionary<int, TableConfigData> TableConfigs = new Dictionary<int, TableConfigData>();
    }
}
