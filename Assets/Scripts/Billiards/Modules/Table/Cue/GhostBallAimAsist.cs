/*
 * Draws the predicted path of the cue ball after it strikes another ball, starting from the ghost
 * ball. calculateAimPosition places this object on the ghost ball and turns it to the direction
 * given by a two-ball collision formula that uses both balls' masses. It sets the guide line's
 * length from the ruler length. hide and show track visibility in isHide, so repeated calls do not
 * touch the renderers again.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;
    using Assets.Scripts.Billiards.Modules.Table.Balls;
    using Assets.Scripts.Billiards.Modules.Table.Model;
    using Assets.Scripts.Billiards.Modules.Table.Signals;

    public class GhostBallAimAsist : StrangeBehaviour, IAimAsist
    {
        [SerializeField]
        private Scale3Component line;
        [SerializeField]
        private float maxLineWidth;

        private GameObject whiteBall;
        /// <summary>
        /// Starts false, so the first hide call always switches the renderers off, while show does
        /// nothing until hide has run.
        /// </summary>
        private bool isHide;


        [SerializeField]
        private bool angleScale = true;

        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public GameplayCueModel CueModel { get; set; }
        [Inject("BallsContainer")]
        public GameObject BallsHolder { get; set; }

        public GameObject WhiteBall
        {
            get
            {
                if (this.whiteBall == null)
                {
                    this.whiteBall = this
                        .BallsHolder
                        .transform
                        .FindChild("White")
                        .gameObject;
                }

                return this.whiteBall;
            }
        }

        public void calculateAimPosition(GhostBallView ghostBallView, RaycastHit2D obj)
        {
            this.transform.position = new Vector3(ghostBallView.transform.position.x,
                ghostBallView.transform.position.y, this.transform.position.z);
            // A hit whose transform has no BallController updates the position but leaves rotation
            // and line length as they were.
            BallController ballController = obj.transform.GetComponentInChildren<BallController>();
            if (ballController != null)
            {
                float whiteBallMass = (float)WhiteBall.GetComponentInChildren<BallController>().Model.Mass;
                float hitBallMass = (float)obj.transform.GetComponentInChildren<BallController>().Model.Mass;
                Vector2 cueDirection = new Vector2(TableModel.ActuallCue.transform.right.x,
                    TableModel.ActuallCue.transform.right.y)
                    .normalized;

                // a is the angle of the line from the ghost ball to the struck ball and b is the
                // cue direction's angle; c and s are the cue direction's components along and
                // across that line.
                Vector3 lineOfCentres = ballController.transform.position - this.transform.position; 
                float a = Mathf.Atan2(lineOfCentres.y, lineOfCentres.x);
                float b = Mathf.Atan2(cueDirection.y, cueDirection.x);
                float c = Mathf.Cos(b - a);
                float s = Mathf.Sin(b - a);
                // d is the cue ball's velocity along the line of centres after impact. Equal
                // masses give 0, leaving only the sideways part s; masses 2 and 1 with c equal to
                // 1 give d = 1/3.
                float d = (whiteBallMass - hitBallMass) * c / (whiteBallMass + hitBallMass);
                
                // Rebuilds the result from the along component d and the perpendicular component
                // s, rotated back into table axes.
                Vector2 resultVector = new Vector2(
                    Mathf.Cos(a) * d + Mathf.Cos(a + (Mathf.PI / 2)) * s,
                    Mathf.Sin(a) * d + Mathf.Sin(a + (Mathf.PI / 2)) * s);
                float resultAngle = Mathf.Atan2(resultVector.y, resultVector.x);
                this.transform.rotation = Quaternion.Euler(0, 0, resultAngle * Mathf.Rad2Deg);



                if (angleScale)
                {
                    // cueDirection is normalised, so the factor is the result's squared length, d
                    // squared plus s squared. For equal masses that is s squared; a 30 degree cut
                    // gives 0.25 of the full line.
                    line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght * (resultVector.sqrMagnitude / cueDirection.sqrMagnitude);
                }
                else
                {
                    line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght;
                }
            }
        }

        public void hide()
        {
            if (!isHide)
                setVisibilityOn(false);
        }

        public void show()
        {
            if (isHide)
                setVisibilityOn(true);
        }

        /// <summary>
        /// Switches every SpriteRenderer on this object and its children, then records the state
        /// for hide and show.
        /// </summary>
        private void setVisibilityOn(bool visible)
        {
            SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                spriteRenderer.enabled = visible;
            }
            isHide = !visible;
        }
    }
}
