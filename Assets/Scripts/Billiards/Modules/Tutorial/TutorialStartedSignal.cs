/*
 * StrangeIoC signal type whose listeners receive one int value.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TutorialStartedSignal : Signal<int>
    {
        
    }
}
