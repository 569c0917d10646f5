using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    public interface IBoxSelectable
    {
        bool selected { get; set; }
        bool preSelected { get; set; }
        /// <summary>
        /// The transform getter matches Component.transform, so any MonoBehaviour satisfies it
        /// without extra code.
        /// </summary>
        Transform transform { get; }
    }

}
