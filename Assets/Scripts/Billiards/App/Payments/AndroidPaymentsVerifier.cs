/*
 * Verifies Google Play purchases by posting the receipt's inner data and signature to a
 * verification endpoint. The pending purchase is confirmed only when the reply's status is OK.
 * Verify starts a coroutine and returns false at once, so the caller treats the purchase as
 * pending, and confirmation happens later in handleWebResponse. The receipt is parsed in two
 * layers: its Payload string is itself JSON holding json and signature fields.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Billiards.App.Payments
{
    public class AndroidPaymentsVerifier : IPaymentVerifier
    {
        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }
        
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }
        
        private string PaymentVerificationUrl
        {
            get { return "https://payments.example/mobile/google/actionpool/";}
        }

        /// <summary>
        /// Nothing to set up; controller and product arrive with each Verify call.
        /// </summary>
        public void Initialize(IStoreController controller, IExtensionProvider extensions)
        {}

        public bool Verify(IStoreController controller, Product product)
        {
            CoroutineRunner.StartCoroutine(PerformVerification(controller, product));
            // Returning false makes NativeShopService.ProcessPurchase report Pending, and the
            // coroutine confirms later.
            return false;
        }

        private IEnumerator PerformVerification(IStoreController controller, Product product)
        {
            WWWForm formData = prepareFormData(product);

            WWW www = new WWW(PaymentVerificationUrl, formData);
            yield return www;

            handleWebResponse(controller, product, www);
        }
        
        private WWWForm prepareFormData(Product product)
        {
            WWWForm form = new WWWForm();

            Dictionary<string, object> signedData = product.receipt.HashtableFromJson();
            // The outer receipt must contain a string Payload; a missing key or a non-string value
            // throws here.
            Dictionary<string, object> innerData = ((string)signedData["Payload"]).HashtableFromJson();
            var data = innerData.GetString("json", string.Empty);
            var signature = innerData.GetString("signature", string.Empty);
            
            form.AddField("data", data);
            form.AddField("signature", signature);

            return form;
        }

        private void handleWebResponse(IStoreController controller, Product product, WWW www)
        {
            // Transport errors are only logged; the purchase stays pending and is not retried
            // here.
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("verifier response Success: " + www.text);

                JSON json = new JSON(www.text);
                // Any status other than OK leaves the purchase pending without a log line.
                if(json["status"].str == "OK"){
                    Debug.Log("Confirmed");  
                    controller.ConfirmPendingPurchase(product);
                }
            }
            else
            {
                Debug.Log("verifier response Failure: " + www.error);
            }
        }
    }
}
