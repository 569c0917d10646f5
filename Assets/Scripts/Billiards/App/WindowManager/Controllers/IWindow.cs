using Assets.Scripts.Billiards.App.Analytics.Helper;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
    /// <summary>
    /// IForceInject is inherited twice, directly and through IWindowActivate; C# merges the
    /// duplicate.
    /// </summary>
    public interface IWindow : IWindowActivate, IWindowDeactive, IForceInject
    {
        void SetWindowOrder( int order );

        bool CanAnimate();

        PurchasePlaces GetAnalyticsPurchasePlace();
    }

    public interface IWindowActivate : IForceInject
    {
        void Activate();
    }

    public interface IWindowDeactive
    {
        void Deactivate();
    }

}
