/*
 * Contract over Unity IAP: Initialize receives the store controller and extension provider, and
 * Verify returns whether a given Product passes a check.
 */
using UnityEngine.Purchasing;

namespace Assets.Scripts.Billiards.App.Payments
{
    public interface IPaymentVerifier
    {
        void Initialize(IStoreController controller, IExtensionProvider extensions);
        bool Verify(IStoreController controller, Product product);
    }
}
