// Stand-in for the OpenIAB billing plug-in's entry point: no store is reached; it answers on the next frame through OpenIABEventManager, and every purchase answers unpaid (fails).
using System.Collections.Generic;
using PluginStandIns;

namespace OnePF
{
	public class Options
	{
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public static class OpenIAB
	{
		const string MANAGER = "OpenIABEventManager";

		public static void init(Options options)
		{
			Later.Send(MANAGER, "OnBillingSupported", "");
		}

		// No store here knows the items or their prices: the inventory holds no details.
		public static void queryInventory(string[] skus)
		{
			Later.Send(MANAGER, "OnQueryInventorySucceeded", "{}");
		}

		public static void purchaseProduct(string sku)
		{
			Later.Send(MANAGER, "OnPurchaseFailed", "1|Not paid: " + sku);
		}
	}
}
