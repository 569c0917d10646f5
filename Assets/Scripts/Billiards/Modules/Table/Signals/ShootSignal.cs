/*
 * Signal that carries a single string argument to its listeners on dispatch.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    using strange.extensions.signal.impl;

    public class ShootSignal : Signal<string>
    {

    }
}
