using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    /// <summary>
    /// Puts the window on top of the stack; a full-screen one turns the scene cameras off.
    /// </summary>
    public class ShowWindowCommand : Command
    {
        [Inject]
        public WindowContentVO WindowContentVO { get; set; }

        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }

        [Inject]
        public CameraActivatorChangeValueSignal CameraActivatorChangeValue { get; set; }

        public override void Execute()
        {
            WindowManagerModel.ShowWindow(WindowContentVO);
            if (WindowContentVO.IsFullScreen)
            {
                CameraActivatorChangeValue.Dispatch(true);
            }
        }
    }
}
