using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Gradient direction
    /// </summary>
    public enum GradientDir
    {
        /// <summary>
        /// Vertical gradient
        /// </summary>
        Vertical,
        /// <summary>
        /// Horizonal gradient
        /// </summary>
        Horizontal,
        /// <summary>
        /// Diagonal from left
        /// </summary>
        DiagonalLeftToRight,
        /// <summary>
        /// Diagonal from right
        /// </summary>
        DiagonalRightToLeft
    }
}
