using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Pointer input for the VR cursor: VRCursor reports its 3D position and the objects it enters,
    /// leaves and submits on; a submit clicks the object's click handlers.
    /// </summary>
    public class VRInputModule : MonoBehaviour
    {
        public static Vector3 cursorPosition;

        public static GameObject targetObject;

        public static void PointerEnter(GameObject obj)
        {
            targetObject = obj;
        }

        public static void PointerExit(GameObject obj)
        {
            if (targetObject == obj)
                targetObject = null;
        }

        public static void PointerSubmit(GameObject obj)
        {
            var data = new PointerEventData(EventSystem.current) { position = cursorPosition };
            foreach (var handler in obj.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(data);
        }
    }
}
