using Assets.Scripts.Billiards.Modules.Table.Balls;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public interface IBallsCollection
    {
        event Action<BallController> BallAdded;

        event Action<BallController> BallRemoved;

        /// <summary>
        /// Read-only view; BallAdded and BallRemoved report changes to it.
        /// </summary>
        IEnumerable<BallController> Balls { get;}
    }
}
