/*
 * Each frame keeps this object 0.25 units from its parent on the side facing away from the
 * injected light.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
    public class BallProjectorController : StrangeBehaviour
    {

        [Inject("Light")]
        public GameObject Light { get; set; }

        private void Update()
        {
            Vector3 vector = (transform.parent.position - Light.transform.position);
            // If the parent sits exactly on the light, the normalized vector is zero and the
            // object stays on the parent.
            transform.position = transform.parent.position + vector.normalized*0.25f;
        }
    }
}
