/*
 * Strange signal whose payload is a user id and a PROFIL_TAB_TYPE.
 */
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
    public class OpenPlayerProfileSignal : Signal<int, PROFIL_TAB_TYPE>
    {
    }
}
