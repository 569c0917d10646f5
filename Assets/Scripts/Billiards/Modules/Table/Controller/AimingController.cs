using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
    /// <summary>
    /// The table's aiming area; its box collider bounds where the ghost ball may show. Bound in
    /// the table context by GameObjectHelper.BindInstances.
    /// </summary>
    [RequireComponent(typeof(BoxCollider2D))]
    public class AimingController : MonoBehaviour, IBindable
    {
    }
}
