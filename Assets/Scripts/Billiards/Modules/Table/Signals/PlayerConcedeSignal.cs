/*
 * Signal TableService fires with true when the resigned side equals the player's side.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class PlayerConcedeSignal : Signal<bool>
    {

    }
}
