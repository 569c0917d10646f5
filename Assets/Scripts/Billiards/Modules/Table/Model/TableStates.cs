namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public enum TableStates
    {
        /// <summary>
        /// Move is 0, so an unset table state reads as Move.
        /// </summary>
        Move,
        CueAnimation,
        Simulation,
        Drag
    }
}
