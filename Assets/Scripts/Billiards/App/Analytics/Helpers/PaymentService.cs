namespace Assets.Scripts.Billiards.App.Analytics.Helpers
{
    /// <summary>
    /// The payments part of the analytics; the login flow only holds it.
    /// </summary>
    public class PaymentService
    {
    }
}
