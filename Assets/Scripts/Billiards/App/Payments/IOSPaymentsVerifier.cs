/*
 * Verifies App Store purchases. Verify reads the receipt JSON's Payload into an IOSPaymentData and
 * starts a coroutine that posts that receipt and the player's numeric ID to a verification
 * endpoint. Verify returns false at once, leaving the purchase pending; the coroutine confirms it
 * only when the reply's status is OK. A FAIL status or a transport error is only logged. The
 * one-argument PerformVerification overload passes null controller and product, so that check runs
 * without confirming anything.
 */
using System.Collections;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Billiards.App.Payments
{
    public class IOSPaymentData
    {
        public IOSPaymentData(string Receipt)
        {
            this.Receipt = Receipt;
        }

        public string Receipt { get; private set; }
    }

    public class IOSPaymentsVerifier : IPaymentVerifier
    {
        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }
        
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }
        
        private string PaymentVerificationUrl
        {
            get {return "https://payments.example/mobile/ios/actionpool/";}
        }

        public string Receipt { get; set; }

        public void Initialize(IStoreController controller, IExtensionProvider extensions)
        {}

        public bool Verify(IStoreController controller, Product product)
        {
            string receipt = product.receipt;
            
            JSON json = new JSON(receipt);
            // The Payload string becomes the receipt sent to the verifier as "receiptdata".
            var data = new IOSPaymentData(json["Payload"].str);

            CoroutineRunner.StartCoroutine(PerformVerification(data, controller, product));
            
            // False keeps the purchase pending in NativeShopService until the coroutine confirms
            // it.
            return false;
        }
        
        WWWForm GetVerifierPayload(IOSPaymentData data)
        {
            WWWForm form = new WWWForm();
            form.AddField("receiptdata", data.Receipt);
            // pid is the player's numeric social ID as a decimal string.
            form.AddField("pid", PlayerGamestateModel.PlayerGamestate.PlayerSocialModel.ID.ToString());
            return form;
        }
        
        private IEnumerator PerformVerification(IOSPaymentData paymentData)
        {
            return PerformVerification(paymentData, null, null);
        }

        private IEnumerator PerformVerification(IOSPaymentData paymentData, IStoreController controller, Product product)
        {
            WWWForm wwwform = GetVerifierPayload(paymentData);

            WWW www = new WWW(PaymentVerificationUrl, wwwform);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Verification Response: " + www.text);
                
                JSON json = new JSON(www.text);
                var responseStatus = json["status"];
                if (responseStatus.str == "OK")
                {
                    Debug.Log("Verification Confirmed");
                    // This null check is what lets the one-argument overload verify without
                    // confirming.
                    if (controller != null && product != null)
                    {
                        controller.ConfirmPendingPurchase(product);
                    }
                }
                else if (responseStatus.str == "FAIL")
                {
                    Debug.Log("Verification Failed");
                }
            }
            else
            {
                Debug.Log("Verification Call Failed with Error: " + www.error);
            }
        }

    }
}
