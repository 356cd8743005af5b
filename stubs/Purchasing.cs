// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: it is not rebuilt. The store
// answers unpaid: every product is available with no receipt, and a purchase fails, unless a test's
// own call to UnityPurchasing.MarkPaid lets that product's payment go through.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedTitle, localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
		public bool hasReceipt;
	}

	public class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();
		public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}
	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IPurchasingModule { }
	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] more) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>The store's listing: title and price by product id, as the store's console holds them.</summary>
		public static readonly Dictionary<string, (string title, string price)> Catalog = new Dictionary<string, (string, string)>();
		static readonly HashSet<string> paid = new HashSet<string>();
		static readonly HashSet<string> receipts = new HashSet<string>();

		/// <summary>Lets the next purchase of id go through. Only a test's own call does this.</summary>
		public static void MarkPaid(string id) { paid.Add(id); }
		/// <summary>Forgets every payment and receipt.</summary>
		public static void Clear() { paid.Clear(); receipts.Clear(); }

		/// <summary>
		/// Calls the listener's OnInitialized before returning, whereas Unity IAP initializes
		/// asynchronously and reports later through the listener.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener };
			foreach (var d in builder.products)
			{
				Catalog.TryGetValue(d.id, out var entry);
				store.products.list.Add(new Product
				{
					definition = d,
					metadata = new ProductMetadata { localizedTitle = entry.title ?? d.id, localizedPriceString = entry.price ?? "" },
					availableToPurchase = true,
					hasReceipt = receipts.Contains(d.id)
				});
			}
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			public ProductCollection products { get; } = new ProductCollection();
			public void InitiatePurchase(Product product)
			{
				if (!paid.Remove(product.definition.id))
				{
					Debug.Log("Store: the purchase of " + product.definition.id + " is not paid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				if (product.definition.type != ProductType.Consumable)
				{
					receipts.Add(product.definition.id);
					product.hasReceipt = true;
				}
				// The result that ProcessPurchase returns is ignored here. In Unity IAP, Pending
				// keeps the purchase to be delivered again.
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
			public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
			public void RestoreTransactions(Action<bool> callback)
			{
				// Only refreshes hasReceipt from this run's receipts and reports success. It calls
				// no ProcessPurchase for restored products, which restoring in Unity IAP does.
				foreach (var p in products.list)
					p.hasReceipt = receipts.Contains(p.definition.id);
				callback(true);
			}
		}
	}
}
