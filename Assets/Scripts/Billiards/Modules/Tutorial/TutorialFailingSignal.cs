/*
 * Parameterless StrangeIoC signal type; its listeners receive no data.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TutorialFailingSignal : Signal
    {
        
    }
}
