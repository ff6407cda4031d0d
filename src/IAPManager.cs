/*
 * Scene-persistent singleton that sets up Unity Purchasing with the coin, no-ads and character
 * products, caches their localized prices, and drives buying and restoring through prefab windows.
 * A buy or restore request first checks connectivity and opens either the no-connection window or
 * the connecting window, whose IAPConnect component calls ProceedBuyMyItem shortly afterwards. The
 * item id and the restore flag are kept in fields across that gap. Store callbacks then grant
 * goods through Storage, close the current window and re-enable the shop. Only one window is
 * tracked at a time in mainWin, and each Show method replaces it.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System;


public class IAPManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Singleton reference set by the first instance in Awake; the window components in this
	/// document reach the manager through it and check it for null first.
	/// </summary>
	public static IAPManager current;

	/// <summary>
	/// The window currently open (connect, no-connection, error or restore prefab), or null;
	/// DestroyMainWin clears it before a new one is shown.
	/// </summary>
	public GameObject mainWin;
	/// <summary>
	/// Parent transform for spawned windows, set in the Inspector or through SetCanvas; windows are
	/// placed under it with their local layout kept.
	/// </summary>
	public Transform content;
	
	
	/// <summary>
	/// Product id chosen by BuyMyItem, held until ProceedBuyMyItem looks it up after the connect
	/// window's delay, and cleared in ProcessPurchase.
	/// </summary>
	private string ItemName;
	/// <summary>
	/// True from RestoreMyPurchase until onRestoreTransactionsFinished. While it is set,
	/// ProceedBuyMyItem restores instead of buying, and ProcessPurchase grants goods without the
	/// shop, window and analytics steps.
	/// </summary>
	private bool restore;

	/// <summary>
	/// priceLoaded becomes true only when initialization returned at least one product;
	/// priceLoadInProgress is set once initialization is requested and cleared by OnInitialized.
	/// </summary>
	private bool priceLoaded;
	private bool priceLoadInProgress;
		

	/// <summary>
	/// Static, so a controller obtained earlier is kept; Start skips initialization when a
	/// controller already exists.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// Store product ids. Each must match the id registered in InitializePurchasing and the id
	/// compared in ProcessPurchase; the no-ads and character ids also serve as Storage keys.
	/// </summary>
	public const string NOADS_PRODUCT_ID = "com.dorverel.zcmc.noads";
	public const string CHAR0_PRODUCT_ID = "com.dorverel.zcmc.nerd";
	public const string CHAR1_PRODUCT_ID = "com.dorverel.zcmc.fatman";
	public const string CHAR2_PRODUCT_ID = "com.dorverel.zcmc.actionhero";
	public const string CHAR3_PRODUCT_ID = "com.dorverel.zcmc.grandma";
	public const string CHAR4_PRODUCT_ID = "com.dorverel.zcmc.alien";
	public const string CHAR5_PRODUCT_ID = "com.dorverel.zcmc.scientist";
	public const string CHAR6_PRODUCT_ID = "com.dorverel.zcmc.robot";
	public const string CHAR7_PRODUCT_ID = "com.dorverel.zcmc.cock";
	public const string CHAR8_PRODUCT_ID = "com.dorverel.zcmc.anime";
	public const string CHAR9_PRODUCT_ID = "com.dorverel.zcmc.miranda";
	public const string CHAR10_PRODUCT_ID = "com.dorverel.zcmc.summer";
	public const string CHAR11_PRODUCT_ID = "com.dorverel.zcmc.capitan";
	public const string CHAR12_PRODUCT_ID = "com.dorverel.zcmc.cop";
	public const string CHAR13_PRODUCT_ID = "com.dorverel.zcmc.fantasy";
	public const string CHAR14_PRODUCT_ID = "com.dorverel.zcmc.flower";
	public const string CHAR15_PRODUCT_ID = "com.dorverel.zcmc.grizzly";
	public const string CHAR16_PRODUCT_ID = "com.dorverel.zcmc.jane";
	public const string CHAR17_PRODUCT_ID = "com.dorverel.zcmc.panda";
	public const string CHAR18_PRODUCT_ID = "com.dorverel.zcmc.peppi";
	public const string CHAR19_PRODUCT_ID = "com.dorverel.zcmc.poketoro";
	public const string CHAR20_PRODUCT_ID = "com.dorverel.zcmc.policeman";
	public const string CHAR21_PRODUCT_ID = "com.dorverel.zcmc.runner";
	public const string CHAR22_PRODUCT_ID = "com.dorverel.zcmc.teenager";
	public const string CHAR23_PRODUCT_ID = "com.dorverel.zcmc.white";

	/// <summary>
	/// Consumable coin packs; the number in each id matches the amount ProcessPurchase gives.
	/// </summary>
	public const string COINS200_PRODUCT_ID = "com.dorverel.zcmc.200coins";
	public const string COINS1000_PRODUCT_ID = "com.dorverel.zcmc.1000coins";
	public const string COINS5000_PRODUCT_ID = "com.dorverel.zcmc.5000coins";
		
	/// <summary>
	/// Id and localized price pairs, rebuilt in OnInitialized and read by GetPriceListElementPrice.
	/// </summary>
	private List<PriceList> priceList = new List<PriceList>();

	/// <summary>
	/// Store name passed to each analytics transaction; set in Start.
	/// </summary>
	private string transctionServer = string.Empty;
			
	void Awake()  
	{  
		// The first instance becomes the singleton and survives scene loads. Any later copy, such
		// as one from reloading a scene that contains this object, destroys itself so that only
		// one store listener remains.
		if (current == null) 
			{
				current = this;
				DontDestroyOnLoad(gameObject);
			}
			else
				{
					Destroy(gameObject);
				}
	}
		
	/// <summary>
	/// Reports only whether the device has a network route; a true result does not prove the store
	/// can be reached, so later steps can still fail.
	/// </summary>
	public static bool InternetStatus()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				return false;
			}
			else
				{
					return true;
				}
	}
	
	/// <summary>
	/// Destroys the tracked window, if any, and nulls the field so later calls do nothing; each
	/// Show method relies on this before spawning its window.
	/// </summary>
	public void DestroyMainWin()
	{
		if (mainWin!=null)
			{
				GameObject.Destroy(mainWin);
				mainWin = null;
				Resources.UnloadAsset(mainWin);
			}
	}
		
	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
		
		// Recorded as the store name in every analytics transaction sent from ProcessPurchase.
		transctionServer = "GOOGLE";
		
	}

	/// <summary>
	/// Registers 28 products: three consumable coin packs, then the no-ads item and 24 characters
	/// as non-consumables. It then starts asynchronous initialization, whose result arrives in
	/// OnInitialized or OnInitializeFailed.
	/// </summary>
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey(GlobalVariable.AndroidPublicKey);
	
				// Consumables can be bought repeatedly and are granted on every purchase;
				// non-consumables are owned once and can come back through a restore.
				builder.AddProduct(COINS200_PRODUCT_ID, ProductType.Consumable);
				builder.AddProduct(COINS1000_PRODUCT_ID, ProductType.Consumable);
				builder.AddProduct(COINS5000_PRODUCT_ID, ProductType.Consumable);
				
				builder.AddProduct(NOADS_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR0_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR1_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR2_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR3_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR4_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR5_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR6_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR7_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR8_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR9_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR10_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR11_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR12_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR13_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR14_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR15_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR16_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR17_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR18_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR19_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR20_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR21_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR22_PRODUCT_ID, ProductType.NonConsumable);
				builder.AddProduct(CHAR23_PRODUCT_ID, ProductType.NonConsumable);
		
		// This object receives the IStoreListener callbacks, which is why Awake keeps it alive
		// across scene loads.
		UnityPurchasing.Initialize(this, builder);
		
		// Prices count as loading until OnInitialized fills priceList.
		priceLoaded = false;
		priceLoadInProgress = true;
		
	}
	
	/// <summary>
	/// Logs one product's localized description once the controller exists; CancelInvoke also stops
	/// any pending Invoke calls on this component.
	/// </summary>
	void Test()
	{
		
			if (m_StoreController != null)
            {
				CancelInvoke();
				Debug.Log(m_StoreController.products.WithID(CHAR23_PRODUCT_ID).metadata.localizedDescription);
			}
		
	}

	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	/// <summary>
	/// Linear search of the cached prices. It returns the first matching localized price string, or
	/// null when the id is unknown or the prices have not been loaded.
	/// </summary>
	public string GetPriceListElementPrice(string id)
	{
		foreach(PriceList element in priceList)
			{
				if (element.id == id)
				 {
					return element.price;
				 }
			}
		return null;
	}
	
	/// <summary>
	/// Polled by callers: while priceLoadInProgress is true the prices are pending, and a true
	/// priceLoaded means GetPriceListElementPrice can answer.
	/// </summary>
	public bool PriceLoaded()
	{
		return priceLoaded;
	}
	
	public bool PriceLoadInProgress()
	{
		return priceLoadInProgress;
	}
	
	/// <summary>
	/// Callback given to the Google Play restore call. On success, Characters runs its restore
	/// action. Whatever the result, the restore flag is cleared and the connect window is closed,
	/// so the next request is treated as a purchase.
	/// </summary>
	public void onRestoreTransactionsFinished(bool success)
	{
		if (success)
		{
			Debug.Log("SOOMLA/UNITY/MY onRestoreTransactionsFinished");
			Characters.current.RestoreAction();
		}
		
		
		restore = false;
		DestroyMainWin();
	}
	
	/// <summary>
	/// Starts the restore flow. Offline, it shows the no-connection window; online, it sets restore
	/// and opens the connect window, whose delayed call into ProceedBuyMyItem performs the restore.
	/// </summary>
	public void RestoreMyPurchase()
	{
		Debug.Log("SOOMLA/UNITY/MY RestoreMyPurchase");
		
		if (!InternetStatus())
			{
				ShowNoConnectWindow();
			}
			else
				{
					restore = true;
					ShowConnectWindow();
				}
	}
	
	/// <summary>
	/// Only re-enables shop controls, if a Shop exists; it does not close any window.
	/// </summary>
	public void CancelBuying()
	{
		if (Shop.current!=null)
			{
				Shop.current.EnableControlAfterPurchase();
			}
	}
	
	/// <summary>
	/// item_name must be one of the product ids above. It is stored here rather than bought; the
	/// purchase begins when the connect window calls ProceedBuyMyItem.
	/// </summary>
	public void BuyMyItem(string item_name)
	{
		if (!InternetStatus())
			{
				ShowNoConnectWindow();
			}
			else
				{
					ItemName = item_name;
					ShowConnectWindow();
				}
	}
	
	/// <summary>
	/// Called by IAPConnect after its delay. With restore set, it starts the Google Play restore
	/// and returns. Otherwise it locks the shop controls, looks up ItemName and starts the
	/// purchase, whose outcome arrives in ProcessPurchase or OnPurchaseFailed. If the store is not
	/// initialized yet, shop controls are re-enabled and nothing is bought.
	/// </summary>
	public void ProceedBuyMyItem()
	{
		if (IsInitialized())
		{
			// Checked before the shop lock, so a restore leaves the shop controls untouched.
			if (restore)
			{
				m_StoreExtensionProvider.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions(onRestoreTransactionsFinished);
				return;
			}

			if (Shop.current!=null)
			{
			Shop.current.DisableControlBeforePurchase();
			}
		
			// Fetch the Product reference to this item
            Product product = m_StoreController.products.WithID(ItemName);
            
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase " + ItemName);
            }
		}
        else
        {
        	CancelBuying();
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
	}

	
	/// <summary>
	/// Every Show method follows one pattern: close the current window, load the prefab by its
	/// Resources path, and parent it under content with worldPositionStays false so it keeps the
	/// prefab's local layout. The path must match a prefab under a Resources folder, or the load
	/// returns null and Instantiate fails.
	/// </summary>
	private void ShowErrorWindow()
	{
		DestroyMainWin();
		mainWin = (GameObject)Instantiate(Resources.Load("windows/IAPError"));
        mainWin.transform.SetParent(content, false);
	}
	
	private void ShowConnectWindow()
	{
		DestroyMainWin();
		mainWin = (GameObject)Instantiate(Resources.Load("windows/IAPConnect"));
        mainWin.transform.SetParent(content, false);
	}
	
	private void ShowNoConnectWindow()
	{
		DestroyMainWin();
		mainWin = (GameObject)Instantiate(Resources.Load("windows/IAPNoconnect"));
        mainWin.transform.SetParent(content, false);
	}
	
	private void ShowRestoreWindow()
	{
		DestroyMainWin();
		mainWin = (GameObject)Instantiate(Resources.Load("windows/IAPRestore"));
        mainWin.transform.SetParent(content, false);
	}
	
	private void ShowSuccessWindow()
	{
		
	}
	
	/// <summary>
	/// Replaces the parent for later windows. This object persists across scene loads while a
	/// transform from an unloaded scene is destroyed, so windows need a transform from the current
	/// scene.
	/// </summary>
	public void SetCanvas(Transform t)
	{
		content = t;
	}
	
	/// <summary>
	/// Stores the controller and extensions, which makes IsInitialized true and lets later
	/// ProceedBuyMyItem calls go ahead. It then makes sure the first character is owned, refreshes
	/// Characters, and rebuilds the price cache from every product the store returned.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		// Grants the first character once for free; later launches find it in Storage and skip
		// this step.
		if (!Storage.IfItemPurchased(CHAR0_PRODUCT_ID))
			{
				Storage.AddItem(CHAR0_PRODUCT_ID, 1);
			}
		
		Characters.current.SetCharacters();
			
		// Cleared first so a repeated initialization does not leave duplicate ids, because
		// GetPriceListElementPrice returns the first match.
		priceList.Clear();
		foreach (Product item in controller.products.all) 
				{
					PriceList entry = new PriceList();
					entry.id = item.definition.id;
					entry.price = item.metadata.localizedPriceString;
					priceList.Add(entry);
				}
		
		// Example: if 28 products are returned, priceLoaded becomes true and Characters and
		// BonusShop, when present, fill in their price labels. If zero products are returned, both
		// flags end up false and no labels are filled.
		if (priceList.Count>0)
		{
			priceLoaded = true;
			priceLoadInProgress = false;
			
			if (Characters.current!=null)
				{
					Characters.current.AddPriceToObjects();
				}
				
			if (BonusShop.current!=null)
				{
					BonusShop.current.AddPriceToObjects();
				}
				
		}
			else
				{
					priceLoaded = false;
					priceLoadInProgress = false;
				}
		
	}


	/// <summary>
	/// Only logs the reason. The controller stays null, so IsInitialized is false and
	/// ProceedBuyMyItem re-enables the shop controls and buys nothing.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check InitializationFailureReason for more information.
		Debug.Log("OnInitializeFailed InitializationFailureReason: " + error);
		switch(error)
		{
		    case InitializationFailureReason.AppNotKnown:
		        Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
		        break;
		    case InitializationFailureReason.PurchasingUnavailable:
		        // Ask the user if billing is disabled in device settings.
		        Debug.Log("Billing disabled!");
		        break;
		    case InitializationFailureReason.NoProductsAvailable:
		        // Developer configuration error; check product metadata.
		        Debug.Log("No products available for purchase!");
		        break;
		}
	}


	/// <summary>
	/// Called by Unity Purchasing for each completed purchase and for items delivered by a restore.
	/// The id is matched ordinally against the constants: no-ads and characters add one unit to
	/// Storage under their id, coin packs add 200, 1000 or 5000 coins, and an unknown id is only
	/// logged.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (String.Equals(args.purchasedProduct.definition.id, NOADS_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(NOADS_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, COINS200_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.GiveMoney(200);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, COINS1000_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.GiveMoney(1000);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, COINS5000_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.GiveMoney(5000);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR0_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR0_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR1_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR1_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR2_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR2_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR3_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR3_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR4_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR4_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR5_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR5_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR6_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR6_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR7_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR7_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR8_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR8_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR9_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR9_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR10_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR10_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR11_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR11_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR12_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR12_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR13_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR13_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR14_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR14_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR15_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR15_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR16_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR16_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR17_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR17_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR18_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR18_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR19_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR19_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR20_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR20_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR21_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR21_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR22_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR22_PRODUCT_ID, 1);
			}
		else if (String.Equals(args.purchasedProduct.definition.id, CHAR23_PRODUCT_ID, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				Storage.AddItem(CHAR23_PRODUCT_ID, 1);
			}
    	else 
    		{
            	Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
			}

    	// The pending item is cleared for every outcome, including unknown ids and restores.
    	ItemName = string.Empty;
    	// During a restore, the shop, window and analytics steps are skipped, and
    	// onRestoreTransactionsFinished closes the window instead. An ordinary purchase activates
    	// the shop item, closes the connect window and reports the sale.
    	if (!restore)
    	{
    		if (Shop.current != null)
    			{
    				Shop.current.ActivateItem();
    			}
			DestroyMainWin();
			
			//send ingame statistik
			if (DeltaDNAManager.current!=null)
			{
			// Convert.ToInt32 on the decimal localized price rounds to the nearest whole number,
			// with halves going to the even number, so 1.99 is sent as 2 and 0.5 as 0.
			DeltaDNAManager.transaction(args.purchasedProduct.definition.id, 
								args.purchasedProduct.receipt, 
								args.purchasedProduct.metadata.localizedTitle, 
								args.purchasedProduct.metadata.isoCurrencyCode, 
								System.Convert.ToInt32(args.purchasedProduct.metadata.localizedPrice), 
								args.purchasedProduct.transactionID,
								transctionServer);
			}
			
		}
	
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// Closes the connect window and unlocks the shop so the player can try again.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		DestroyMainWin();
		if (Shop.current!=null)
			{
				Shop.current.EnableControlAfterPurchase();
			}
	}
	
	/// <summary>
	/// Logs the deferred item and does the same cleanup as OnPurchaseFailed.
	/// </summary>
	private void OnDeferred(Product item) 
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
        DestroyMainWin();
        if (Shop.current!=null)
			{
				Shop.current.EnableControlAfterPurchase();
			}
        
    }
	
}
