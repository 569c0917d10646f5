using System;
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Stores a range of floats with a minimum and maximum value
    /// </summary>
    [Serializable]
    public struct RangeOfFloats
    {
        /// <summary>
        /// Minimum value of range
        /// </summary>
        public float Minimum;

        /// <summary>
        /// Maximum value of range
        /// </summary>
        public float Maximum;
    }
}
