using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Gradient mode
    /// </summary>
    public enum GradientMode
    {
        /// <summary>
        /// Gradients follows the size of the UI Element
        /// </summary>
        Local = 1,
        /// <summary>
        /// Gradient is overal for all UI Elements with this shader
        /// </summary>
        Global = 0
    }

}
