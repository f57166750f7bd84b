// Stand-in for the OpenIAB billing plug-in's event manager: the object named "OpenIABEventManager" takes the store's messages (SendMessage with a string) and raises the plug-in's events.
using System;
using OnePF;
using UnityEngine;

namespace OpenIAB
{
	public class OpenIABEventManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;

		void OnBillingSupported(string empty)
		{
			if (billingSupportedEvent != null) billingSupportedEvent();
		}

		void OnQueryInventorySucceeded(string json)
		{
			if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(new Inventory(new JSON(json)));
		}

		// json: {"sku":...}
		void OnPurchaseSucceeded(string json)
		{
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(new Purchase(new JSON(json)));
		}

		// "code|message"
		void OnPurchaseFailed(string error)
		{
			int bar = error.IndexOf('|');
			if (purchaseFailedEvent != null) purchaseFailedEvent(int.Parse(error.Substring(0, bar)), error.Substring(bar + 1));
		}
	}
}
