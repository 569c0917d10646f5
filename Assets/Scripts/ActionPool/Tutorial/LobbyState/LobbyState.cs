// The lobby-state tutorial namespace that OpenOfferCurrencyWindowController's using names; none of its classes is used.
namespace Assets.Scripts.ActionPool.Tutorial.LobbyState { }
