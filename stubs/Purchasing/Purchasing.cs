// Stand-in for the engine's in-app purchasing package, for running the scripts outside the engine.
// A store that answers unpaid: initialization succeeds with the products given (no prices), and every
// InitiatePurchase ends in OnPurchaseFailed. Only a test's own call to PurchasingTestHook delivers a purchase.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class AppleAppStore { public const string Name = "AppleAppStore"; }

	// Store-specific ids, one per store name.
	public class IDs : Dictionary<string, string>
	{
		public new void Add(string id, string store) => this[store] = id;
	}

	public class ProductDefinition { public string storeSpecificId; }

	public class ProductMetadata
	{
		public string localizedPriceString = string.Empty, isoCurrencyCode = string.Empty;
		public decimal localizedPrice;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public string receipt;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.storeSpecificId == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product product) => purchasedProduct = product;
	}

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId, string payload);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> ids = new List<string>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			ids.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		internal static Store store;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			store = new Store(listener);
			store.products.all.AddRange(builder.ids.Select(id => new Product { definition = new ProductDefinition { storeSpecificId = id } }));
			listener.OnInitialized(store, store);
		}
	}

	class Store : IStoreController, IExtensionProvider
	{
		internal readonly IStoreListener listener;
		internal readonly List<Product> pending = new List<Product>();
		public ProductCollection products { get; } = new ProductCollection();
		internal Store(IStoreListener listener) => this.listener = listener;

		public void InitiatePurchase(string productId, string payload) =>
			listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);

		public void ConfirmPendingPurchase(Product product) => pending.Remove(product);
	}

	// The package's JSON helpers: an object as a dictionary of strings, numbers (double), bools, nulls, lists and dictionaries.
	public static class MiniJsonExtensions
	{
		public static Dictionary<string, object> HashtableFromJson(this string json) =>
			(Dictionary<string, object>)Convert(System.Text.Json.JsonDocument.Parse(json).RootElement);

		public static string GetString(this Dictionary<string, object> dict, string key, string defaultValue = "") =>
			dict.TryGetValue(key, out var value) && value != null ? value.ToString() : defaultValue;

		static object Convert(System.Text.Json.JsonElement e) => e.ValueKind switch
		{
			System.Text.Json.JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value)),
			System.Text.Json.JsonValueKind.Array => e.EnumerateArray().Select(Convert).ToList(),
			System.Text.Json.JsonValueKind.String => e.GetString(),
			System.Text.Json.JsonValueKind.Number => e.GetDouble(),
			System.Text.Json.JsonValueKind.True => true,
			System.Text.Json.JsonValueKind.False => false,
			_ => null
		};
	}

	// For tests only; nothing in the game or the start calls it.
	public static class PurchasingTestHook
	{
		// Delivers a paid purchase of the product with this receipt to the listener, as a store would;
		// a Pending answer keeps it pending until the game confirms it.
		public static PurchaseProcessingResult CompletePurchase(string productId, string receipt)
		{
			var store = UnityPurchasing.store;
			var product = store.products.WithID(productId);
			product.receipt = receipt;
			var result = store.listener.ProcessPurchase(new PurchaseEventArgs(product));
			if (result == PurchaseProcessingResult.Pending && !store.pending.Contains(product)) store.pending.Add(product);
			return result;
		}

		public static bool IsPending(string productId) => UnityPurchasing.store.pending.Any(p => p.definition.storeSpecificId == productId);
	}
}
