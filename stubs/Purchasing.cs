// Stand-in for Unity IAP, a billing stand-in that answers unpaid: the store initializes on a later
// frame with the builder's products (available, price 0), and every purchase fails a second later,
// as the store's dialog would, with PaymentDeclined. Only a test's own call to AnswerPaid makes it
// answer paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined,
		UserCancelled,
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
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
		internal List<Product> mProducts = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			mProducts.Add(new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata(), availableToPurchase = true });
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class ProductMetadata
	{
		public decimal localizedPrice { get; internal set; }

		public string localizedPriceString
		{
			get { return localizedPrice.ToString("0.00"); }
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		internal List<Product> mAll;

		public Product WithID(string id)
		{
			return mAll.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing
	{
		static string mPaidReceipt;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { mListener = listener, products = new ProductCollection { mAll = builder.mProducts } };
			Host.Later(() => listener.OnInitialized(store, store));
		}

		/// <summary>
		/// For a test only: purchases from now on are answered paid, with this receipt.
		/// </summary>
		internal static void AnswerPaid(string receipt)
		{
			mPaidReceipt = receipt;
		}

		internal static void Reset()
		{
			mPaidReceipt = null;
		}

		/// <summary>
		/// The Android store: it has no Apple extensions.
		/// </summary>
		class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener mListener;

			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product product)
			{
				string receipt = mPaidReceipt;
				Host.Later(() =>
				{
					if (receipt == null)
					{
						mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
						return;
					}
					product.receipt = receipt;
					mListener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}, 60);
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return default(T);
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Would check a receipt with the keys it is given; this build's tangles hold none, so it
	/// refuses every receipt.
	/// </summary>
	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		public void Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("No key to check the receipt with");
		}
	}

	/// <summary>
	/// The obfuscated Google Play key of the game: this build holds none.
	/// </summary>
	public static class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	/// <summary>
	/// The obfuscated Apple root certificate of the game: this build holds none.
	/// </summary>
	public static class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}
}
