/*
 * Asks the server for the current mobile version and, when it parses as newer than the running
 * app's version, shows a dialog whose update button opens the app's link. Request errors and
 * unparsable versions skip the dialog silently. The task then finishes through the base coroutine
 * without waiting on the dialog.
 */
using System;
using System.Collections;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    /// <summary>
    /// When the server names a newer version than this app's, offers the update, which opens the
    /// app's page. Loading goes on either way.
    /// </summary>
    public class CheckUpdatePreloaderTask : AbstractPreloaderTask
    {
        /// <summary>
        /// Needs the modal window constructor to have been created by an earlier task.
        /// </summary>
        [Inject]
        [UsedImplicitly]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        public override float Progress => 0;

        protected override IEnumerator TaskCoroutine()
        {
            // The request is awaited by yielding the WWW object, and the query selects the version
            // feed.
            var www = new WWW(WebAddress.UrlWithProvider() + "?r=datafeed/mobileVersion");
            yield return www;

            if (string.IsNullOrEmpty(www.error) && IsNewerThanApp(new JSON(www.text).TryGetField("version")))
            {
                ShowUpdateWindow();
            }

            // Reached on every path, so a failed check never halts loading.
            yield return base.TaskCoroutine();
        }

        private static bool IsNewerThanApp(string serverVersion)
        {
            Version server, app;
            // Each side must parse as 2 to 4 numeric parts. A server "1.4" is not newer than an
            // app "1.4.0", because a missing part counts lower. A bare "2" fails to parse, so the
            // result is false.
            return Version.TryParse(serverVersion, out server) && Version.TryParse(Application.version, out app) && server > app;
        }

        private void ShowUpdateWindow()
        {
            var cancelButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", () => { });
            var updateButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_UPDATE", () => Application.OpenURL(WebAddress.LinkToApp()));
            var titleElement = new TitleTextDialogWindowElement("IDS_NEW_VERSION_AVAILABLE");
            var buttonsElement = new AnswerButtonsDialogWindowElement(cancelButton, updateButton);
            ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, null, buttonsElement);
        }
    }
}
