using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Events;

public class IAPManager : MonoBehaviour , IStoreListener
{
	/// <summary>
	/// Static so the store connection outlives this object; Start skips setup when it is already
	/// set.
	/// </summary>
	private static IStoreController m_StoreController;          
	private static IExtensionProvider m_StoreExtensionProvider; 

	/// <summary>
	/// Must match ShopManager.currenyPackNames and currencyPackCount index for index; every loop
	/// runs to appleIDz.Length.
	/// </summary>
	public static string[] appleIDz = new string[]{
		"com.dartschoolpro.currencypack1",
		"com.dartschoolpro.currencypack2",
		"com.dartschoolpro.currencypack3",
		"com.dartschoolpro.currencypack4",
		"com.dartschoolpro.currencypack5"
	};

	public static string[] andridIDz = new string[]{
		"com.dartschoolpro.currencypack1",
		"com.dartschoolpro.currencypack2",
		"com.dartschoolpro.currencypack3",
		"com.dartschoolpro.currencypack4",
		"com.dartschoolpro.currencypack5"
	};


	void Start() {
		if (m_StoreController == null) {
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() {
		if (IsInitialized()) return;

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		for (int i = 0; i < appleIDz.Length; i++) {
			// Each product is registered under its pack name, mapped to a store-specific ID for
			// each store.
			builder.AddProduct( ShopManager.currenyPackNames[i] , ProductType.Consumable , new IDs {
			    { appleIDz[i], AppleAppStore.Name },
				{ andridIDz[i] , GooglePlay.Name }
			});
		}

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class's instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized() {
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyCoins(int iapID) {
		// iapID indexes the pack names; an out-of-range value throws here, before the try below.
		BuyProductID( ShopManager.currenyPackNames[iapID] );
	}

	private void BuyProductID(string productId)
	{
		// Failures are logged only; the caller gets no result.
		try {
			if (IsInitialized()) {
				Product product = m_StoreController.products.WithID(productId);
				
				if (product != null && product.availableToPurchase) {
					Debug.Log(string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
					m_StoreController.InitiatePurchase(product);
				}
				else {
					Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else {
				Debug.Log ("BuyProductID FAIL. Not initialized.");
			}
		}
		catch (Exception e) {
			Debug.Log ("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}

	public void RestorePurchases() {
		if (!IsInitialized()) {
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restore runs only on Apple platforms; elsewhere it just logs.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			
			Debug.Log ("RestorePurchases started ...");
			
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();

			apple.RestoreTransactions ( delegate (bool result) {
				// result only reports whether the restore ran; restored items arrive through
				// ProcessPurchase.
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");		
			});

		}
		else {
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		Debug.Log ("OnInitialized: PASS");
		
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

		// Stays true only when no pack name matched, meaning the product is unrecognized.
		bool valid = true;

		for (int i = 0; i < appleIDz.Length; i++ ) {
			if ( string.Equals(args.purchasedProduct.definition.id, ShopManager.currenyPackNames[i], StringComparison.Ordinal) ) {
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				// Adds the count at the same index as the matched pack name.
				CurrencyMan.Instance.Currency += ShopManager.currencyPackCount[i];
				valid = false;
				break;
			}
		}

		if ( valid ) {
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}	
		
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

}
