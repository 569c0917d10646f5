using System;
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Stores a range of integers with a minimum and maximum value
    /// </summary>
    [Serializable]
    public struct RangeOfIntegers
    {
        /// <summary>
        /// Minimum value of the range
        /// </summary>
        public int Minimum;

        /// <summary>
        /// Maximum value of the range
        /// </summary>
        public int Maximum;
    }
}
