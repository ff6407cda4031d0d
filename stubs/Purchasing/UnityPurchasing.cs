// Stands in for Unity IAP (UnityEngine.Purchasing): no store here, so no prices, and purchases go unpaid.
// Setting: UnityPurchasing.Pay (bool): while true, a purchase pays (ProcessPurchase); else OnPurchaseFailed(PaymentDeclined).
// Restore hands back the non-consumables paid for while this store ran, then answers true.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreExtension { }

	public interface IGooglePlayStoreExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreConfiguration { }

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public T Configure<T>() where T : IStoreConfiguration { return (T)(object)this; }

		/// <summary>
		/// The key is dropped here, while Unity IAP keeps it to check the signatures of Google Play
		/// purchases.
		/// </summary>
		public void SetPublicKey(string key) { }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	// No store, so the metadata is blank and there is no price (null: the game keeps its own).
	public class ProductMetadata
	{
		public string localizedPriceString { get { return null; } }
		public string localizedTitle { get { return ""; } }
		public string localizedDescription { get { return ""; } }
		public string isoCurrencyCode { get { return ""; } }
		public decimal localizedPrice { get { return 0; } }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		/// <summary>
		/// Every product counts as purchasable here, while in Unity IAP this is false for a product
		/// the store did not return.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public static class UnityPurchasing
	{
		public static bool Pay;

		// Answers OnInitialized on the next frame, as the store answers later, from an object like the one Unity IAP makes.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products.Select(d => new Product { definition = d }).ToArray());
			var go = new GameObject("IAPUtil");
			Object.DontDestroyOnLoad(go);
			go.AddComponent<StoreInitializer>().store = store;
		}
	}

	class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
	{
		internal readonly IStoreListener listener;
		readonly List<Product> paid = new List<Product>(); // the non-consumables paid for
		public ProductCollection products { get; private set; }

		public Store(IStoreListener listener, Product[] all)
		{
			this.listener = listener;
			products = new ProductCollection { all = all };
		}

		public void InitiatePurchase(Product product)
		{
			if (!UnityPurchasing.Pay)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			product.transactionID = Guid.NewGuid().ToString();
			// The receipt carries the Store, TransactionID and Payload fields of a Unity IAP
			// receipt, but with an empty payload, where a Google Play receipt holds the purchase
			// data and its signature.
			product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
			if (product.definition.type == ProductType.NonConsumable && !paid.Contains(product))
				paid.Add(product);
			// The listener's result is ignored, so a Pending answer is never delivered again,
			// whereas Unity IAP keeps a pending purchase and hands it to ProcessPurchase again
			// until ConfirmPendingPurchase is called.
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}

		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

		public void RestoreTransactions(Action<bool> callback)
		{
			foreach (var product in paid)
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			callback(true);
		}
	}

	class StoreInitializer : MonoBehaviour
	{
		internal Store store;

		void Start()
		{
			store.listener.OnInitialized(store, store);
			Destroy(gameObject);
		}
	}
}
