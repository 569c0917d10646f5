/*
 * Lets a button open the cues tab by dispatching OpenMyCuesInPlayerProfileSignal; listeners such
 * as SetActiveMyCuesController react to it.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
    public class OpenMyCuesController : StrangeBehaviour
    {
        [Inject]
        public OpenMyCuesInPlayerProfileSignal OpenMyCuesInPlayerProfileSignal { get; set; }

        public void OnClick()
        {
            OpenMyCuesInPlayerProfileSignal.Dispatch();
        }
    }
}
