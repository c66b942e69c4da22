// Stand-in for Unity IAP (UnityEngine.Purchasing): an unpaid store; a purchase fails unless a test marks the product bought.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		ProductUnavailable,
		PaymentDeclined
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool hasReceipt;
	}

	public class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();

		public Product WithID(string id)
		{
			return list.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			// The product type is dropped and the store-specific id is always the plain id,
			// whereas Unity IAP keeps the ProductType on the product definition.
			products.Add(new ProductDefinition { id = id, storeSpecificId = id });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		private static FakeStore current;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			current = new FakeStore(listener, builder.products);
			// OnInitialized runs before Initialize returns, whereas Unity IAP reports
			// initialization later, once the store has answered.
			listener.OnInitialized(current, current);
		}

		/// <summary>Test-only: the product of the last initialized store is paid for and owned.</summary>
		public static void MarkBought(string productId)
		{
			current.products.WithID(productId).hasReceipt = true;
		}

		private class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener listener;

			public FakeStore(IStoreListener listener, List<ProductDefinition> definitions)
			{
				this.listener = listener;
				products = new ProductCollection();
				products.list.AddRange(definitions.Select(d => new Product { definition = d }));
			}

			public ProductCollection products { get; }

			public void InitiatePurchase(string productId)
			{
				// The listener is answered before this call returns and no store dialog is shown,
				// whereas Unity IAP answers a purchase later, after the store's flow ends.
				var product = products.WithID(productId);
				if (product == null)
					listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId, storeSpecificId = productId } }, PurchaseFailureReason.ProductUnavailable);
				else if (!product.hasReceipt)
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				else
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				foreach (var product in products.list.Where(p => p.hasReceipt).ToList())
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				callback(true);
			}
		}
	}
}
