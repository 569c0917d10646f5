using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner
{
    public interface IPrepareBall
    {
        /// <summary>
        /// ballsType is a string, so a mismatch shows up only at run time.
        /// </summary>
        void Init( string ballsType );

        void PrepareBall( GameObject ballObject, BallModel ball_model );
    }
}
