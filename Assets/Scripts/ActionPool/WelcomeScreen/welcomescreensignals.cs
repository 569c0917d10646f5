/*
 * Five parameterless StrangeIoC signals for the welcome-screen flow; dispatching any of them
 * carries no data to listeners.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.ActionPool.WelcomeScreen
{
    public class OpenWelcomeMessageSignal : Signal{}
    public class OpenChooseNicknameSignal : Signal{}
    public class CheckForUncompletedWelcomeActionsSignal : Signal{}
    public class ShowFirstAvatarSelectWindowSignal : Signal{}
    public class ShowClaimWelcomeGiftSignal : Signal{}
}
