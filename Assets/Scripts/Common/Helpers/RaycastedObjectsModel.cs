/*
 * Holds a list of event-system raycast results; it stays null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Common.Helpers
{
    public class RaycastedObjectsModel 
    {

        public List<RaycastResult> RaycastedObjects { get; set; }

    }
}
