/*
 * Reacts to a lost player service connection by requesting logout, unless the app is terminating,
 * and then informing the user. With no network it only marks the internet as unavailable;
 * otherwise it shows the lost connection window.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class PlayerServiceConnectionIssueCommand:strange.extensions.command.impl.Command
    {
        [Inject]
        public ErrorTypes ErrorType { get; set; }

        [Inject]
        public LogoutRequestedSignal LogoutRequestedSignal { get; set; }

        [Inject]
        public ConnectToInternetModel ConnectToInternetModel { get; set; }
        
        [Inject]
        public ShowLostConnectionWindowSignal ShowLostConnectionWindowSignal { get; set; }

        [Inject]
        public ApplicationModel ApplicationModel { get; set; }

        public override void Execute()
        {
            if (!ApplicationModel.AppIsTerminate)
            {
                LogoutRequestedSignal.Dispatch();
            }

            // Application.internetReachability only tells whether a network is available, so the
            // lost connection window covers a device that is online but whose server link dropped.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ConnectToInternetModel.CanConnectToInternet.Value = false;
            }
            else
            {
                ShowLostConnectionWindowSignal.Dispatch();
            }
        }
    }
}
