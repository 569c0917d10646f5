/*
 * Draws the predicted path of the struck object ball. calculateAimPosition places this object at
 * the centre of the collider that was hit and turns it away from the contact point, along the line
 * of centres. The line's length comes from the ruler length and, with angleScale, from how
 * straight the cut is. hide and show work as in the ghost ball helper.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;
    using Assets.Scripts.Billiards.Modules.Table.Model;

    public class HitBallAimAsist : StrangeBehaviour, IAimAsist
    {
        [SerializeField]
        private Scale3Component line;
        [SerializeField]
        private float maxLineWidth;
        private bool isHide;

        [SerializeField]
        private bool angleScale = true;

        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public GameplayCueModel CueModel { get; set; }

        public void calculateAimPosition(GhostBallView ballView, RaycastHit2D obj)
        {
            this.transform.position = new Vector3(obj.collider.transform.position.x,
                obj.collider.transform.position.y,
                this.transform.position.z);
            Vector3 cueDirection = TableModel.ActuallCue.transform.right;
            // x points from the contact point to the struck ball's centre, the direction that ball
            // travels after impact.
            Vector2 x = new Vector2(transform.position.x, transform.position.y) - obj.point;
            
            float angle = Mathf.Atan2(x.y, x.x);
            this.transform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
            if (angleScale)
            {
                // The angle in degrees between that direction and the cue scales the line
                // linearly: 0 gives full length, 45 gives half, and 90 gives none.
                line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght * (90 - Vector2.Angle(x, cueDirection)) / 90;
            }
            else
            {
                line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght;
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
