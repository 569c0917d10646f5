/*
 * Signal carrying a UnityAction callback that its listeners receive and can invoke later.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.Events;

    public class ShowPendingAchievementsScreenSignal : Signal<UnityAction>
    {
	
    }
}
