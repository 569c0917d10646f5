/*
 * Each frame, while active and enabled, turns its object about the local z axis by rotationSpeed
 * degrees per second, scaled by frame time.
 */
namespace Assets.Scripts.Billiards.Modules.Table
{
    using Assets.Scripts.Common.Helpers;
    using UnityEngine;

    public class Rotator : StrangeBehaviour
    {
        public float rotationSpeed;

        public void Update()
        {
            if (this.isActiveAndEnabled)
            {
                transform.Rotate(rotationSpeed * Vector3.forward * Time.deltaTime);
            }
        }
    }
}
