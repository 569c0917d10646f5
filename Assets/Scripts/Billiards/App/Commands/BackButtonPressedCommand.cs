/*
 * Plays a click sound for every generic back press, then routes the press by the topmost window
 * that WindowManagerModel reports. The shop gets its own back action, the result screen or no
 * window goes to the lobby back action, and any other window is closed through
 * CloseTopWindowSignal.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class BackButtonPressedCommand : Command
    {
        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }
        
        [Inject]
        public WindowManagerModel WindowManager { get; set; }
        
        [Inject]
        public LobbyBackButtonActionSignal LobbyBackButtonAction { get; set;}
        
        [Inject]
        public ShopBackButtonActionSignal ShopBackButtonAction { get; set; } 
        
        [Inject]
        public CloseTopWindowSignal CloseWindowSignal { get; set; }

        public override void Execute()
        {
            PlaySounds();
            switch (WindowManager.CurrentActiveWindow())
            {
                case Window.SHOP:
                    ShopBackButtonAction.Dispatch();
                    break;
                // RESULT_SCREEN is handled like NONE, so back from the results goes to the lobby
                // handler rather than just closing the window.
                case Window.RESULT_SCREEN:
                case Window.NONE:
                    LobbyBackButtonAction.Dispatch();
                    break;
                default:
                    CloseWindowSignal.Dispatch();
                    break;
            }
        }
        
        void PlaySounds()
        {
            PlayButtonClickSoundSignal.Dispatch();
        }
    }
}
