using Assets.Scripts.Billiards.Modules.Shop;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    /// <summary>
    /// Puts the window on top of the window stack.
    /// </summary>
    public class ShowWindowSignal : Signal<WindowContentVO>
    {
    }

    /// <summary>
    /// Plays out a window already taken off the stack.
    /// </summary>
    public class CloseWindowSignal : Signal<WindowContentVO>
    {
    }

    public class CloseTopWindowSignal : Signal
    {
    }

    public class AllWindowClosedSignal : Signal
    {
    }

    /// <summary>
    /// True while a full-screen window covers the scene, whose cameras then stay off.
    /// </summary>
    public class CameraActivatorChangeValueSignal : Signal<bool>
    {
    }

    public class ShopSelectedFromTopbarSignal : Signal<ShopType>
    {
    }
}
