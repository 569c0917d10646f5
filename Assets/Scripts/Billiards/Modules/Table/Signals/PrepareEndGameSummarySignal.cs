/*
 * Signal without any payload; its dispatch only notifies the listeners registered on it.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class PrepareEndGameSummarySignal : Signal
    {
	
    }
}
