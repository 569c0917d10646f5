/*
 * Builds the JSON table layout used by the tutorial. It is an object with ball_count and a balls
 * list of that length, where every entry starts as an under_table placeholder and each given
 * description replaces the entry at its Id. ToString serialises it for
 * HistoryData.tableDescription.
 */
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Tutorial;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    class TutorialTableDescription
    {
        private int ballsCount;

        private TutorialBallDescription[] ballDescriptions;

        private JSON descriptionJson;

        public TutorialTableDescription(int ballsCount, params TutorialBallDescription[] specificBallDescriptions)
        {
            this.ballsCount = ballsCount;

            descriptionJson = new JSON(JSON.Type.OBJECT);
            descriptionJson.AddField("ball_count", this.ballsCount);

            JSON balls = new JSON(JSON.Type.LIST);
            JSON ball = new JSON(JSON.Type.OBJECT);
            ball.AddField("under_table", 1);

            for (int i = 0; i < this.ballsCount; i++)
                balls.Add(ball);

            foreach (TutorialBallDescription desc in specificBallDescriptions)
            {
                // Id is used as the list index, so it must be below ballsCount. A repeated Id
                // keeps the later description.
                balls[desc.Id] = desc.Json;
            }

            descriptionJson.AddField("balls", balls);
        }

        public override string ToString()
        {
            return descriptionJson.ToString();
        }
    }
}
