/*
 * Parameterless signal that PowerUpContextConfig maps to OpenChoosePowerUpCommand.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.PowerUp.Signals
{
    public class ShowChoosePowerUpSignal : Signal
    {
    }
}
