/*
 * Exposes a native iOS call that finishes all pending store transactions, and runs it only on an
 * iPhone player so other platforms skip it.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Payments
{
    public static class IOSNativePaymentsPlugin
    {
        /// <summary>
        /// "__Internal" binds to native code linked into the iOS app binary itself.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void _FinishAllTransactions();

        public static void FinishAllTransactions()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Debug.Log("Finishing Pending Transactions");
                _FinishAllTransactions();
            }
        }
    }
}
