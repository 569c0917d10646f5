namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public enum GameLogicAnswers
    {
        /// <summary>
        /// SelectHole is 0 and the default; Pushout is 3.
        /// </summary>
        SelectHole,
        SelectBall,
        SelectRestart,
        Pushout
    }
}
