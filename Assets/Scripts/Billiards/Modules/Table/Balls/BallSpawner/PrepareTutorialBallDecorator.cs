/*
 * Prepares a ball as the wrapped preparer does, then attaches a pulsing highlight to it and hands
 * the highlight the ball object and its model.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
    public class PrepareTutorialBallDecorator : PrepareBallDecorator
    {

        public override void PrepareBall(GameObject ballObject, Model.BallModel ballModel)
        {
            base.PrepareBall(ballObject, ballModel);

            // Each call instantiates a new highlight from Resources and parents it to the ball.
            GameObject objectAdd = MonoBehaviour.Instantiate(Resources.Load<GameObject>("Prefabs/Table/Shared/PulsingBallHighlight"));
            objectAdd.transform.SetParent(ballObject.transform, true);
            // Zeroing the local position after parenting centers the highlight on the ball.
            objectAdd.transform.localPosition = new Vector3(0, 0, 0);
            PulsingBallHighlightController spinningTable = objectAdd.GetComponent<PulsingBallHighlightController>();
            spinningTable.BallObject = ballObject;
            spinningTable.BallModel = ballModel;
        }
    }
}
