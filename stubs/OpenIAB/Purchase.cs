// Stand-in for the OpenIAB billing plug-in's data types: a purchase, an item's store details and the inventory, read from the JSON the store sends.
using System.Collections.Generic;
using System.Linq;

namespace OnePF
{
	public class Purchase
	{
		public string Sku;

		public Purchase(JSON json)
		{
			Sku = json.ToString("sku");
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
		List<SkuDetails> skus;

		public Inventory(JSON json)
		{
			skus = json.ToArray<JSON>("skus").Select(j => new SkuDetails(j)).ToList();
		}

		public List<SkuDetails> GetAllAvailableSkus() { return skus; }
	}
}
