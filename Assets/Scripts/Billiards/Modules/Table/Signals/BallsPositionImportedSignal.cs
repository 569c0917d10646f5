/*
 * Argument-free signal TableService fires 0.1 s after loading a board into physics.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class BallsPositionImportedSignal : Signal
    {
        
    }
}
