using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;

namespace Assets.Scripts.Billiards.Modules.Lobby.Buttons.Cup
{
    public interface ITableConfigView
    {
        /// <summary>
        /// Set-only property: callers push the config in but cannot read it back.
        /// </summary>
        TableConfigData TableConfig { set; }
    }
}
