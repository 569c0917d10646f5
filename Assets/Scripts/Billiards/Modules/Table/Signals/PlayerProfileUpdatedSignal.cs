/*
 * Argument-free signal TableService fires on receiving a player_profile_updated server message.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class PlayerProfileUpdatedSignal: Signal
    {
    }
}
