using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {

        public float xSens;

        public float ySens;

        Collider currentCollider;

        /// <summary>
        /// Moves a 3D cursor with the mouse and publishes its position to VRInputModule each frame.
        /// It also tracks the trigger collider it overlaps, so a left click submits on that
        /// collider's object. Enter and exit callbacks forward to VRInputModule and set or clear
        /// that collider.
        /// </summary>
        void Update()
        {

            Vector3 temp;
            temp.x = Input.mousePosition.x * xSens;
            // Example: mouse y 300 with ySens 0.01 gives 3, and the -1 shifts it to 2; z is kept,
            // so the cursor stays on its own depth plane.
            temp.y = Input.mousePosition.y * ySens - 1f;
            temp.z = transform.position.z;
            this.transform.position = temp;

            // update our controller's location, so it knows where the Cursor 3d space position is
            VRInputModule.cursorPosition = transform.position;


            // Unity's bool conversion of currentCollider is false when it is null or its object
            // was destroyed.
            if (Input.GetMouseButtonDown(0) && currentCollider)
            {
                VRInputModule.PointerSubmit(currentCollider.gameObject);
            }

        }

        /// <summary>
        /// Unity raises trigger callbacks only when one collider is a trigger and one of the two
        /// objects has a Rigidbody.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;

        }

        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            currentCollider = null;
        }
    }
}
