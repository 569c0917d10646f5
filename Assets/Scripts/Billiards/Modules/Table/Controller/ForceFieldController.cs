using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
    /// <summary>
    /// Marks a force field's collider, so a dragged ball is not dropped on it.
    /// </summary>
    public class ForceFieldController : MonoBehaviour
    {
    }
}
