namespace Assets.Scripts.Billiards.Modules.Table.PracticeHistory
{
    /// <summary>
    /// A saved table layout: the ball positions as the physics engine writes them, and the cue's
    /// angle.
    /// </summary>
    public class HistoryData
    {
        public string tableDescription;
        public double Alpha;
    }
}
