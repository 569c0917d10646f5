namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    internal interface IAimAsist
    {
        void hide();

        void show();

        /// <summary>
        /// Takes a 2D raycast hit, so aiming works against Physics2D colliders.
        /// </summary>
        void calculateAimPosition( GhostBallView ghostBallView, UnityEngine.RaycastHit2D obj  );
    }
}
