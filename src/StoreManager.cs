/*
 * Wraps Unity IAP for coin packs and an ad-removal product. The private constructor, reached only
 * through the lazy Shared singleton, registers the products and starts initialization, which
 * finishes asynchronously. OnInitialized then stores the controller and extensions and sets
 * mInitialized. Until that happens, price lookups fall back to a localized label, Purchase returns
 * false and restores report false. ProcessPurchase validates each receipt, credits the player
 * through ActivateProduct and raises the success event.
 */
using ColorShape;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class StoreManager : IStoreListener
{
	#region Private members

	static StoreManager mShared = null;

	#endregion

	#region Events

	public delegate void PurchaseSuccessEvent(Product product);
	public event PurchaseSuccessEvent OnProductPurchaseSucceed;

	public delegate void PurchaseFailureEvent(Product product, PurchaseFailureReason reason);
	public event PurchaseFailureEvent OnProductPurchaseFailed;

	public delegate void StoreInitializeDoneEvent();
	public event StoreInitializeDoneEvent OnStoreInitializeDone;

	#endregion

	#region Constructor

	private StoreManager()
	{
		// Create builder to add products
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Purchasable coins IAP products
		builder.AddProduct("io.teltavio.colorshape.products.coins.pack.1", ProductType.Consumable);
		builder.AddProduct("io.teltavio.colorshape.products.coins.pack.2", ProductType.Consumable);
		builder.AddProduct("io.teltavio.colorshape.products.coins.pack.3", ProductType.Consumable);
		builder.AddProduct("io.teltavio.colorshape.products.coins.pack.4", ProductType.Consumable);

		// Purchasable full version IAP product
		builder.AddProduct("io.teltavio.colorshape.products.noads", ProductType.NonConsumable);

		// Initialization completes later through OnInitialized or OnInitializeFailed on this
		// listener; no product call works before then.
		UnityPurchasing.Initialize(this, builder);
	}

	#endregion

	#region Public members

	public static StoreManager Shared
	{
		get
		{
			if (mShared == null)
			{
				mShared = new StoreManager();
			}

			return mShared;
		}
	}

	public void Warmup()
	{
	}

	public string GetLocalizedPrice(string productId)
	{
		if (mInitialized)
		{
			Product product = mController.products.WithID(productId);
			if (product != null && product.availableToPurchase)
			{
				// A price of 0 is treated as missing, so the generic purchase label is returned
				// instead.
				if (product.metadata != null && product.metadata.localizedPrice != 0)
				{
					return product.metadata.localizedPriceString;
				}
			}
		}

		return Localizer.Shared.Localize("common.button.purchase");
	}

	public bool Purchase(string productId)
	{
		if (mInitialized)
		{
			Product product = mController.products.WithID(productId);
			if (product != null && product.availableToPurchase)
			{
				// True only means the purchase was started; the outcome arrives later in
				// ProcessPurchase or OnPurchaseFailed.
				mController.InitiatePurchase(product);
				return true;
			}
		}
		return false;
	}

	public void RestoreTransactions(Action<bool> callback)
	{
		if (mInitialized)
		{
			// Restoring is only attempted on Apple platforms; elsewhere, or before initialization,
			// the callback gets false at once.
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.OSXPlayer ||
				Application.platform == RuntimePlatform.tvOS)
			{
				var appleExtensions = mExtensions.GetExtension<IAppleExtensions>();
				if (appleExtensions != null)
				{
					appleExtensions.RestoreTransactions(callback);
					return;
				}
			}
		}
		callback(false);
	}

	public static int CoinsAmountForProduct(string productId)
	{
		switch (productId)
		{
			case "io.teltavio.colorshape.products.coins.pack.1": return 500;
			case "io.teltavio.colorshape.products.coins.pack.2": return 1500;
			case "io.teltavio.colorshape.products.coins.pack.3": return 7500;
			case "io.teltavio.colorshape.products.coins.pack.4": return 20000;
			// An unknown product ID gives 0 coins.
			default: return 0;
		}
	}

	#endregion

	#region Private members

	public static void ActivateProduct(Product product)
	{
		var productId = product.definition.id;

		// Coin packs credit the amount from CoinsAmountForProduct, the ad-free product also sends
		// an analytics event, and any other ID does nothing.
		switch (productId)
		{
			case "io.teltavio.colorshape.products.coins.pack.1":
			case "io.teltavio.colorshape.products.coins.pack.2":
			case "io.teltavio.colorshape.products.coins.pack.3":
			case "io.teltavio.colorshape.products.coins.pack.4":
				var coinsAmount = CoinsAmountForProduct(productId);
				Singleton<PlayerManager>.Instance.CreditCoins(coinsAmount);

				break;

			case "io.teltavio.colorshape.products.noads":
				Singleton<PlayerManager>.Instance.ActivateAdFree();

				AnalyticsColorShape.SendEventNoAdsPurchased();

				break;
		}
	}

	#endregion

	#region IStoreListener members

	private bool mInitialized;
	private IStoreController mController;
	private IExtensionProvider mExtensions;

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		mController = controller;
		mExtensions = extensions;
		mInitialized = true;

		if (OnStoreInitializeDone != null)
		{
			OnStoreInitializeDone();
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// mInitialized stays false, so every public call keeps taking its fallback path.
		Debug.LogWarning("StoreManager - Initialization failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		var valid = true;
		// Checks the receipt against the embedded store key data and this app's bundle identifier;
		// a failed check throws IAPSecurityException.
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
												   AppleTangle.Data(),
												   Application.identifier);
		try
		{
			validator.Validate(e.purchasedProduct.receipt);
		}
		catch (IAPSecurityException)
		{
			valid = false;
		}

		// Only a receipt that passed validation is credited; the success event below is raised in
		// both cases.
		if (valid)
		{
			ActivateProduct(e.purchasedProduct);
		}

		if (OnProductPurchaseSucceed != null)
		{
			OnProductPurchaseSucceed(e.purchasedProduct);
		}

		// Complete tells Unity IAP the transaction is finished, so it is not delivered again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		if (OnProductPurchaseFailed != null)
		{
			OnProductPurchaseFailed(product, reason);
		}
	}

	#endregion
}
