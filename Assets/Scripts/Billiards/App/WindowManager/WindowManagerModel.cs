using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    /// <summary>
    /// The stack of open windows. Only the top one is active: the one below is deactivated while covered and
    /// activated again when the top one goes.
    /// </summary>
    public class WindowManagerModel
    {
        private readonly List<WindowContentVO> windows = new List<WindowContentVO>();

        [Inject]
        public WindowAnimationModel WindowAnimationModel { get; set; }

        public int Count
        {
            get { return windows.Count; }
        }

        public bool HaveFullScreenWindow
        {
            get { return windows.Any(window => window.IsFullScreen); }
        }

        private WindowContentVO TopWindow
        {
            get { return windows.Count > 0 ? windows[windows.Count - 1] : null; }
        }

        /// <summary>
        /// The type of the top window; NONE when no window is open.
        /// </summary>
        public Window CurrentActiveWindow()
        {
            return TopWindow != null ? TopWindow.Type : Window.NONE;
        }

        /// <summary>
        /// Hides the top window at once (all its IWindowDeactive parts), then puts the new one on top and
        /// activates it.
        /// </summary>
        public void ShowWindow(WindowContentVO window)
        {
            var covered = TopWindow;
            if (covered != null && covered.GameObject != null)
            {
                foreach (var deactive in covered.GameObject.GetComponents<IWindowDeactive>())
                    deactive.Deactivate();
            }
            windows.Remove(window);
            windows.Add(window);
            Activate(window);
        }

        /// <summary>
        /// Takes the top window off the stack and deactivates its controller (its animations play it out),
        /// then activates the window below; null when there is none.
        /// </summary>
        public WindowContentVO HideWindow()
        {
            var window = TopWindow;
            if (window == null)
                return null;
            windows.RemoveAt(windows.Count - 1);
            DeactivateControllers(window);
            if (TopWindow != null)
                Activate(TopWindow);
            return window;
        }

        /// <summary>
        /// Empties the stack, top window first.
        /// </summary>
        public List<WindowContentVO> RemoveAllWindows()
        {
            var removed = Enumerable.Reverse(windows).ToList();
            windows.Clear();
            removed.ForEach(DeactivateControllers);
            return removed;
        }

        /// <summary>
        /// Shows the window in its stack order and plays its in-animations unless its controller says not to.
        /// </summary>
        private void Activate(WindowContentVO window)
        {
            var go = window.GameObject;
            if (go == null)
                return;
            go.SetActive(true);
            var controllers = go.GetComponents<IWindow>();
            foreach (var controller in controllers)
                controller.SetWindowOrder(windows.IndexOf(window));
            foreach (var activate in go.GetComponents<IWindowActivate>())
                activate.Activate();
            if (controllers.Any(controller => !controller.CanAnimate()))
                return;
            foreach (var animation in go.GetComponents<IWindowAnimationIn>())
            {
                animation.AnimationIn()
                    .OnStart(() => WindowAnimationModel.IsAnimationPlay.Value = true)
                    .OnComplete(() => WindowAnimationModel.IsAnimationPlay.Value = false)
                    .OnKill(() => WindowAnimationModel.IsAnimationPlay.Value = false);
            }
        }

        private static void DeactivateControllers(WindowContentVO window)
        {
            if (window.GameObject != null)
            {
                foreach (var controller in window.GameObject.GetComponents<IWindow>())
                    controller.Deactivate();
            }
        }
    }
}
