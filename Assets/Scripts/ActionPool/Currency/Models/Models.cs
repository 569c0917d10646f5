// The currency models namespace that the currency commands' usings name; none of its classes is used.
namespace Assets.Scripts.ActionPool.Currency.Models { }
