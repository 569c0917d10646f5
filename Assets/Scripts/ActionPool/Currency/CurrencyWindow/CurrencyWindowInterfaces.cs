/*
 * Contracts for a manager that resets cached currency windows, picks the window info for a
 * currency to purchase and initialises a window object, and for a generic receiver that loads one
 * info object of type T.
 */
using UnityEngine;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
    public interface ICurrencyWindowManager
    {
        void ResetCachedWindows();
        CurrencyWindowInfo GetWindowInfoToDisplay(CurrencyType currencyToPurchase);
        void InitWindow(GameObject window);
    }

    public interface IInfoReceiver<T>
    {
        void LoadInfo(T info);
    }
}
