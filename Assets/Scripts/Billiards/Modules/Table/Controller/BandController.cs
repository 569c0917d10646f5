using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
    /// <summary>
    /// Marks a cushion's collider, so ray casts and drops can tell cushions from other colliders.
    /// </summary>
    public class BandController : MonoBehaviour
    {
    }
}
