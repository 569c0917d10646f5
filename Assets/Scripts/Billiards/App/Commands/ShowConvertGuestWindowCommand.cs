/*
 * Instantiates the convert-guest window prefab with its sub-prefabs injected. It then asks the
 * window manager, through ShowWindowSignal, to show the window as kind OTHER.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Services.WebAPI;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.Modules.Lobby.Services;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby.Models;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ShowConvertGuestWindowCommand : Command
    {
        [Inject]
        public IInjector Injector{ get; set; }
        
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public ConvertGuestWindowModel ConvertToLoginProviderPromptModel { get; set; }

        public override void Execute()
        {
            // A new instance is created on every execution. Resources.Load returns null when the
            // path has no asset, and the cast to GameObject assumes the asset is a prefab.
            GameObject prefab = GameObjectHelper.InstantiateWithSubPrefabs((GameObject)Resources.Load("Prefabs/Windows/ConvertGuestWindow"), Injector);
            WindowContentVO contentVO = new WindowContentVO(prefab, true, Window.OTHER, true, null);

            ShowWindowSignal.Dispatch(contentVO);
        }
    }
}
