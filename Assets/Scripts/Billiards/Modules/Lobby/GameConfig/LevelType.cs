namespace Assets.Scripts.Billiards.Modules.Lobby.GameConfig
{
    public enum LevelType
    {
        /// <summary>
        /// None is 0, so Level1 through Level4 map to values 1 through 4.
        /// </summary>
        None,
        Level1,
        Level2,
        Level3,
        Level4
    }
}
