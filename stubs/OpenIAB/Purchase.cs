// Stand-in for the OpenIAB billing plug-in's data types: a purchase, an item's store details and the inventory, read from the JSON the store sends.
using System.Collections.Generic;
using System.Linq;

namespace OnePF
{
	public class Purchase
	{
		public string Sku;
		public string OrderId;
		public string DeveloperPayload;

		public Purchase(JSON json)
		{
			Sku = json.ToString("sku");
			OrderId = json.ToString("orderId");
			DeveloperPayload = json.ToString("developerPayload");
		}
	}

	public class SkuDetails
	{
		public string Sku;
		public string Price;

		public SkuDetails(JSON json)
		{
			Sku = json.ToString("sku");
			Price = json.ToString("price");
		}
	}

	public class Inventory
	{
		List<Purchase> purchases;
		List<SkuDetails> skus;

		public Inventory(JSON json)
		{
			purchases = json.ToArray<JSON>("purchases").Select(j => new Purchase(j)).ToList();
			skus = json.ToArray<JSON>("skus").Select(j => new SkuDetails(j)).ToList();
		}

		public List<Purchase> GetAllPurchases() { return purchases; }

		public List<SkuDetails> GetAllAvailableSkus() { return skus; }
	}
}
