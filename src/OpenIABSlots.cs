/*
 * Handles in-app purchases through OpenIAB. Start subscribes four handlers and initializes with
 * the Google Play key. Once billing is supported, the seven SKUs are queried and their prices fill
 * formatted_prices. Each successful purchase credits World.player. OnDestroy removes the same four
 * handlers.
 */
using System.Collections.Generic;
using OnePF;
using OpenIAB;
using UnityEngine;

public class OpenIABSlots : MonoBehaviour
{
	const int MONEY_2_COINS = 20000;
	const int PACK_COINS = 10000;
	const int EXTRA_MARKS = 5;

	static readonly string[] SKUS = { "money_2", "wild", "bonus", "scatter", "pack_1", "pack_2", "pack_3" };

	/// <summary>
	/// Keyed by SKU and holding the store's price text; a SKU missing from the inventory reply has
	/// no entry.
	/// </summary>
	public static Dictionary<string, string> formatted_prices = new Dictionary<string, string>();

	void Start()
	{
		OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;

		Options options = new Options();
		options.storeKeys.Add("com.google.play", GameConfData.Instance.m_Public_key);
		OnePF.OpenIAB.init(options);
	}

	void OnDestroy()
	{
		OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
		OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
	}

	public static void purchaseProduct(string sku)
	{
		OnePF.OpenIAB.purchaseProduct(sku);
	}

	void OnBillingSupported()
	{
		OnePF.OpenIAB.queryInventory(SKUS);
	}

	void OnQueryInventorySucceeded(Inventory inventory)
	{
		foreach (SkuDetails details in inventory.GetAllAvailableSkus())
		{
			formatted_prices[details.Sku] = details.Price;
		}
	}

	void OnPurchaseSucceeded(Purchase purchase)
	{
		string sku = purchase.Sku;
		// money_2 gives 20000 coins; a SKU that matches none of these branches credits nothing.
		if (sku == "money_2")
			World.player.update_monets(MONEY_2_COINS);
		else if (sku.StartsWith("pack_"))
			World.player.update_monets(PACK_COINS * int.Parse(sku.Substring(5)));
		else if (sku == "wild")
			World.player.update_extra_count(EExtraMarkType.wild, EXTRA_MARKS);
		else if (sku == "bonus")
			World.player.update_extra_count(EExtraMarkType.bonus, EXTRA_MARKS);
		else if (sku == "scatter")
			World.player.update_extra_count(EExtraMarkType.cherry, EXTRA_MARKS);
	}

	void OnPurchaseFailed(int code, string error)
	{
		Debug.Log("Purchase failed: " + error);
	}
}
