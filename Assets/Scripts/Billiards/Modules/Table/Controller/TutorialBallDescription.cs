namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
    /// <summary>
    /// One ball of a tutorial table: its index and its position on the table.
    /// </summary>
    public class TutorialBallDescription
    {
        public int Id { get; private set; }
        public JSON Json { get; private set; }

        public TutorialBallDescription(int id, double x, double y)
        {
            Id = id;
            Json = new JSON(JSON.Type.OBJECT);
            Json.AddField("x", x);
            Json.AddField("y", y);
        }
    }
}
