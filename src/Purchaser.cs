/*
 * Wraps Unity IAP. It registers the configured product ids, fills localized names and prices into
 * menu labels once the store is ready, and grants purchases through Cont. Start reads saved
 * purchase counts before initializing. BuyProductID pauses with IgnorePause(true), and
 * ProcessPurchase or OnPurchaseFailed undoes it. A failed initialization retries after one second
 * until it succeeds, and restoring is only done on Apple platforms.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;

[System.Serializable]
public class Purchaser : MonoBehaviour, IStoreListener
{
	private IStoreController store;
	private IExtensionProvider provider;
	
	[System.Serializable]
	public class ProductClass
	{
		public string name;
		public string id;
		public ProductType type;
		public int donateNum;
		public Product product;
		public int save;
		public string price;
		public Vector2 menuNum;
	}
	
	public ProductClass[] products;
	public static Purchaser use;

	public IEnumerator Start ()
	{
		use = this;
		string saves = PlayerPrefs.GetString("assembly-info");
		// Each product reads one digit at position i*4, so "1xxx0" gives product 0 a count of 1
		// and product 1 a count of 0. Products beyond the string's length keep their default.
		for(int i = 0; i < products.Length && i*4 < saves.Length; i++)
			products[i].save = System.Convert.ToInt32(saves[i*4] + string.Empty);
		yield return new WaitForEndOfFrame();
		InitializePurchasing(false);
	}
	
	public void InitializePurchasing (bool force)
	{
		if(IsInitialized() && !force)
			return;
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		for(int i = 0; i < products.Length; i++)
			builder.AddProduct(products[i].id, products[i].type);
		
		UnityPurchasing.Initialize(this, builder);
	}
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		store = controller;
		provider = extensions;
		StartCoroutine(GetProduct());
	}
	
	public IEnumerator GetProduct()
	{
		yield return new WaitForEndOfFrame();
		for(int i = 0; i < products.Length; i++)
		{
			products[i].product = store.products.WithID(products[i].id);
			if(products[i].product != null)
			{
				string name = products[i].product.metadata.localizedTitle;
				if(Application.platform == RuntimePlatform.Android)
					name = name.Split("("[0])[0];
				else
					name += " ";
					
				products[i].name = name;
				products[i].price = products[i].product.metadata.localizedPriceString;
				// menuNum.x selects the actionEvents entry and menuNum.y the answer to relabel. An
				// x of 0 means "no label", so entry 0 can never be targeted.
				if(products[i].menuNum.x != 0)
					Cont.use.actionEvents[(int)products[i].menuNum.x].@event.answer[(int)products[i].menuNum.y].name = products[i].name + "(" + products[i].price + ")";
			}
		}
		// Once the cat is owned, the label for product 5 is replaced by a localized text instead
		// of showing a price.
		if(Cont.use.data.cat)
			Cont.use.actionEvents[(int)products[5].menuNum.x].@event.answer[(int)products[5].menuNum.y].name = Localization.GetText(86);
	}
	
	
	public void RestorePurchase(int text)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			
			IAppleExtensions apple = provider.GetExtension<IAppleExtensions>();
			// Restored runs whatever the restore result. text 1 asks for on-screen feedback.
			apple.RestoreTransactions((result) => Restored(text == 1));
		}
		else if(text == 1)
			Cont.use.Error("Restore failed.");
	}
	
	public void Restored (bool text)
	{
		// Only products 5 and 7 are granted by receipt here: the cat and infinite revive.
		if(products[5].product.hasReceipt)
		{
			Cont.use.data.cat = true;
			Cont.use.catObject.gameObject.SetActive(true);
		}
		if(products[7].product.hasReceipt)
		{
			Cont.use.data.infRevive = true;
			if(Cont.use.player.dead)
				Cont.use.Revil();
		}
		if(text)
		{
			StartCoroutine(Cont.use.ResetText(1));
			Cont.use.helpText[0] = Localization.GetText(198);
			Cont.use.helpText[1] = "Purshase restored.";
		}
	}
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason: " + error);
		StartCoroutine( RestartInitialization() );
	}
	
	public IEnumerator RestartInitialization()
	{
		yield return new WaitForSeconds(1.0f);
		InitializePurchasing(false);
	}
	
	public bool IsInitialized()
	{
		// Both are set together in OnInitialized only.
		return store != null && provider != null;
	}

	public void BuyProductID(int productId)
	{
		if (IsInitialized())
		{
			if( products[productId].product != null && products[productId].product.availableToPurchase )
			{
				// A product that already has a receipt is restored rather than bought again.
				if(!products[productId].product.hasReceipt)
				{
					Cont.use.IgnorePause(true);
					store.InitiatePurchase(products[productId].product);
				}
				else
					Restored(true);
			}
			else
				Cont.use.Error("Not purchasing product, either is not found or is not available for purchase");
		}
		else
			Cont.use.Error("Not initialized.");
	}
	
	/// <summary>
	/// Every entry whose id matches exactly is granted. Returning Complete tells the store the
	/// purchase is done, so it is not delivered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		bool stat = false;
		for(int i = 0; i < products.Length; i++)
		{
			if( string.Equals(args.purchasedProduct.definition.id, products[i].id, System.StringComparison.Ordinal) )
			{
				// Only non-consumables are counted: Cont.Start grants them again in each new game.
				if(products[i].type == ProductType.NonConsumable)
					products[i].save++;
				Cont.use.Donate(products[i].donateNum, true);
				stat = true;
			}
		}
			
		if(!stat)
			Cont.use.Error(string.Format("ProcessFAIL: Product: '{0}'", args.purchasedProduct.definition.id));
		Cont.use.IgnorePause(false);
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// The message shows only the failure reason.
		Cont.use.Error(string.Format("Reason: {1}", product.definition.storeSpecificId, failureReason));
		Cont.use.IgnorePause(false);
	}
}
