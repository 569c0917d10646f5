/*
 * Strange signal whose payload is a loaded PlayerProfileModel.
 */
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
    public class LoadedPlayerProfileSignal : Signal<PlayerProfileModel>
    {
    }
}
