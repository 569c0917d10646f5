/*
 * Keeps a pooled ball view in step with its physics model. Assigning Model enables the component
 * and copies the model's position and rotation onto the view. While the table is simulating,
 * Update keeps syncing, drops balls in the bottom hole area below the table, and parks eliminated
 * balls far off to the side while dispatching BallPocketed. The pool calls StartAfterPool and
 * OnReturnToPool, which attach and detach the reset and position-ball listeners as a pair.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
    public class BallController : StrangeBehaviour, IBindable, IPoolableBehaviour
    {

        [SerializeField]
        private GameObject toRotate;
        public GameObject ToRotate { get { return toRotate; } }

        private BallModel model;
        public BallModel Model { 
            get { return model; } 
            // Setting a model enables the component and syncs the transform immediately, so the
            // view does not wait for a simulation frame.
            set{
                model = value;
                this.enabled = true;
                setPosition();
                setRotation();
            }
        }

        [Inject]
        public BallPocketedSignal BallPocketed { get; set; }
        
        [Inject]
        public BallMovedToTableSignal BallMovedToTable { get; set; }

        [Inject]
        public PositionBallSignal PositionBall { get; set; }

        [Inject]
        public ResetSignal ResetSignal { get; set; }
        
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public SoundSystem SoundSystem { get; set; }

        /// <summary>
        /// Local z used for balls on the table; underTableZ is the deeper z for balls that dropped
        /// below it.
        /// </summary>
        private float overTableZ;
        public float OverTableZ { get { return overTableZ; } }
        private float underTableZ;
        public float UnderTableZ { get { return underTableZ; } }

        public void StartAfterPool()
        {
            // Both depths are reset each time the ball leaves the pool, as is the listener set
            // below.
            overTableZ = 0.0f;
            underTableZ = 0.2f;
            ResetSignal.AddListener(OnResetSignal);
            PositionBall.AddListener(OnPositionBall);

            if (model.IsEliminated)
            {
                // An eliminated ball is moved to x = 10000 and placed under the table, out of the
                // visible area.
                transform.localPosition = new Vector3(10000, transform.localPosition.y, underTableZ);
            }
        }
        
        public void OnReturnToPool()
        {
            ResetSignal.RemoveListener(OnResetSignal);
            PositionBall.RemoveListener(OnPositionBall);
        }

        private void OnResetSignal()
        {
            // Eliminated balls keep their current depth, and balls under the table are not
            // resynced with the model.
            if (!this.Model.IsEliminated)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, overTableZ);
            }
            if (!this.Model.IsUnderTable)
            { 
                this.enabled = true;
                setPosition();
                setRotation();
            }
        }

        /// <summary>
        /// Reacts only when arg1 matches the id of this ball's model.
        /// </summary>
        private void OnPositionBall(int arg1, Vector2 arg2, string arg3)
        {
            if(arg1 == (int)Model.Model.Id)
            {
                // The model takes the new position, the target is found by applying it, and then the
                // transform is restored, so DOMove tweens from where the ball was seen.
                Vector3 curPos = transform.position;
                model.Position = arg2;
                setPosition();
                Vector3 newPos = transform.position;
                transform.position = curPos;
                transform.DOMove(newPos, 0.4f);
            }
        }
        
        public void Update()
        {
            // Position syncing happens only during simulation; outside it the view holds whatever
            // was last set.
            if (TableModel.TableState == TableStates.Simulation)
            {
                if (model != null)
                {
                    if (!model.IsEliminated)
                    {
                        setPosition();
                        setRotation();
                    }
                    if (model.IsInHoleAreaBottom)
                    {
                        // Only depth changes here, so a ball in the bottom hole area keeps its x
                        // and y but is drawn under the table.
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, underTableZ);
                    }
                    if (model.IsEliminated)
                    {
                        // Eliminated balls skip the sync above and are moved to x = 10000, then
                        // reported through BallPocketed.
                        transform.localPosition = new Vector3(10000, transform.localPosition.y, transform.localPosition.z);
                        BallPocketed.Dispatch(this);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the ball back above the table and into play in the model; setInCenter decides
        /// whether the view also jumps to the model's position and rotation.
        /// </summary>
        public void ReturnBallToTable(bool setInCenter = true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, overTableZ);
            model.move_ball_to_table();

            if (setInCenter)
            {
                setPosition();
                setRotation();
            }

            enabled = true;

            // The signal is checked for null before dispatch, so this works on an instance without
            // that injection.
            if (BallMovedToTable != null)
            {
                BallMovedToTable.Dispatch(this);
            }
        }

        public void setPosition()
        {
			// Model y grows opposite to local view y: a model at (0.5, 0.3) sits at local (0.5,
			// -0.3), and local z is kept.
			transform.localPosition = new Vector3((float)model.X, -(float)model.Y, transform.localPosition.z);
        }

        public void SetViewPosition()
        {
            // Inverse of setPosition: writes the current local x and y back into the model,
            // negating y again.
            model.Position = new Vector2(transform.localPosition.x, -transform.localPosition.y);
        }

        public Vector3 getViewPosition()
        {
            // TransformVector applies the parent's rotation and scale but not its position, so
            // this is the model position scaled into world axes, not a world point.
            return transform.parent.TransformVector(new Vector3((float) model.X, -(float) model.Y, transform.localPosition.z));
        }
        
        private void setRotation()
        {
            // Each model entry [i, j] goes to Unity entry m[j, i], so the 3x3 block is copied
            // transposed.
            float[,] rotationMatrix = model.GetRotationMatrix();
            Matrix4x4 rotation;
            rotation = new Matrix4x4();
            rotation.m00 = rotationMatrix[0, 0];
            rotation.m01 = rotationMatrix[1, 0];
            rotation.m02 = rotationMatrix[2, 0];
            rotation.m10 = rotationMatrix[0, 1];
            rotation.m11 = rotationMatrix[1, 1];
            rotation.m12 = rotationMatrix[2, 1];
            rotation.m20 = rotationMatrix[0, 2];
            rotation.m21 = rotationMatrix[1, 2];
            rotation.m22 = rotationMatrix[2, 2];

            Quaternion q = QuaternionFromMatrix(rotation);
            Vector3 euler = q.eulerAngles;
            
            // Rotation starts from zero each time, so the result depends only on the model's
            // current matrix and not on earlier frames.
            toRotate.transform.eulerAngles = Vector3.zero;
            // Y and z angles are negated to match the flipped y axis between model and view.
            toRotate.transform.Rotate(euler.x, -euler.y, -euler.z);

        }

        private Quaternion QuaternionFromMatrix(Matrix4x4 m)
        {
            // Builds the rotation from the matrix's third column as forward and second column as
            // up.
            return Quaternion.LookRotation(m.GetColumn(2), m.GetColumn(1));
        }
    }
}
