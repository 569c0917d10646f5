using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
    public interface ILinePointsHolder
    {
        /// <summary>
        /// Points come back as a List; whether it is a fresh copy depends on the implementer.
        /// </summary>
        List<Vector3> GetPoints();
    }
}
