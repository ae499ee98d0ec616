// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: the store answers from
// catalogue.txt beside it and answers unpaid to every purchase, unless a test's own call sets
// CatalogueStore.paid. Its answers come on the next frame, as a store's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum InitializationFailureReason { NoProductsAvailable }

	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	/// <summary>Store-specific ids; the catalogue store is neither Apple's nor Google's, so they do not apply to it.</summary>
	public class IDs : IEnumerable
	{
		public void Add(string id, params string[] stores) { }
		public IEnumerator GetEnumerator() => Enumerable.Empty<string>().GetEnumerator();
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
			return this;
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) => AddProduct(id, type);
	}

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString, localizedTitle, localizedDescription, isoCurrencyCode;
		public decimal localizedPrice;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase;
		public string transactionID, receipt;
	}

	public class ProductCollection
	{
		public Product[] all;

		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			CatalogueStore store = new CatalogueStore(listener, builder);
			// Initialization succeeds here even when catalogue.txt lists none of the products,
			// unlike Unity IAP, which then calls OnInitializeFailed with NoProductsAvailable.
			Engine.Later(() => listener.OnInitialized(store, store));
		}
	}

	/// <summary>The store: catalogue.txt holds a "product-id price currency" line for each product it sells.</summary>
	public class CatalogueStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		public static bool paid;
		readonly IStoreListener listener;
		public ProductCollection products { get; }

		internal CatalogueStore(IStoreListener listener, ConfigurationBuilder builder)
		{
			this.listener = listener;
			Dictionary<string, string[]> catalogue = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "catalogue.txt"))
				.Select(line => line.Split(' ')).ToDictionary(f => f[0]);
			products = new ProductCollection { all = builder.products.Select(d => new Product { definition = d }).ToArray() };
			foreach (Product p in products.all)
				if (catalogue.TryGetValue(p.definition.id, out string[] f))
				{
					p.availableToPurchase = true;
					p.metadata = new ProductMetadata { localizedTitle = p.definition.id, localizedDescription = "", isoCurrencyCode = f[2],
						localizedPrice = decimal.Parse(f[1], CultureInfo.InvariantCulture), localizedPriceString = f[1] + " " + f[2] };
				}
		}

		public void InitiatePurchase(Product product) => Engine.Later(() =>
		{
			// The PurchaseProcessingResult returned by ProcessPurchase is ignored here, unlike
			// Unity IAP, which keeps a Pending purchase and delivers it again later.
			if (paid)
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			else
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		});

		public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

		/// <summary>Nothing was bought from this store before, so the restore ends at once, with nothing to hand back.</summary>
		public void RestoreTransactions(Action<bool> callback) => callback(true);
	}
}
