namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    public enum TypeOfGame
    {
        /// <summary>
        /// SINGLEPLAYER is 0 and the default; TUTORIAL is 2.
        /// </summary>
        SINGLEPLAYER,
        MULTIPLAYER,
        TUTORIAL
    }
}
