using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    /// <summary>
    /// Marks the object, with a 3D collider, that a TapAction waits for the player to tap.
    /// </summary>
    public class TapIndicator : MonoBehaviour
    {
    }
}
