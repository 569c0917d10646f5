/*
 * Login contracts. ILoginEventService receives finish, failure and cancel callbacks, each with an
 * autologin flag and a payload string. It exposes one Signal per outcome, and only the success
 * signal carries data, a LoginSuccededData. ILoginService starts login or logout and reports its
 * provider, one of four LoginProviders.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public interface ILoginEventService
    {
        void OnLoginFinished(bool autologin, string payload);
        void OnLoginFailed(string message, bool autoLogin, string payload);
        void OnLoginCanceled(bool autoLogin, string payload);
        Signal<LoginSuccededData> LoginSuccededSignal { get; }
        Signal LoginFailedSignal { get; }
        Signal LoginCanceledSignal { get; }
    }

    public interface ILoginService
    {
        void Login();
        void Logout();
        LoginProviders LoginProvider { get; }
    }

    public enum LoginProviders
    {
        FAKE,
        FACEBOOK,
        GOOGLE,
        GUEST
    }
}
