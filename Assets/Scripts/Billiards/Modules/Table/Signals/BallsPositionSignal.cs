/*
 * Signal carrying a raw string; TableService sends the unparsed ball_positions message text.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class BallsPositionSignal : Signal<string>
    {

    }
}
