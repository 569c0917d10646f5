/*
 * Button hook that opens the offer currency window. On click it dispatches
 * OpenCurrencyWindowSignal with the serialized currency type and the injected
 * OfferCurrencyWindowManager, which supplies the panels. The click listener is added in Start and
 * removed in OnDestroy.
 */
using Assets.Scripts.ActionPool.Currency.Signals;
using Assets.Scripts.ActionPool.Tutorial.LobbyState;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
  public class OpenOfferCurrencyWindowController : StrangeBehaviour
  {
    [Inject]
    public OpenCurrencyWindowSignal OpenCurrencyWindowSignal { get; set; }

    [Inject]
    public OfferCurrencyWindowManager OfferCurrencyWindowManager { get; set; }

    [SerializeField]
    private CurrencyType type;

    [SerializeField]
    private Button button;
    

    protected override void Start()
    {
      base.Start();

      button.onClick.AddListener(OnButtonPressed);
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();

      button.onClick.RemoveListener(OnButtonPressed);
    }

    void OnButtonPressed()
    {
      // With this manager only HEARTS produces panels. Any other type logs an error and yields
      // null.
      OpenCurrencyWindowSignal.Dispatch(type, OfferCurrencyWindowManager);
    }
  }
}
