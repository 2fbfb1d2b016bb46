// Stand-in for Unity Analytics, a server's client: it prints each event and keeps a record of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static List<string> sent = new List<string>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Send(customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
		}

		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Send("Transaction " + productId + " " + amount + " " + currency);
		}

		static void Send(string analyticsEvent)
		{
			Console.WriteLine("analytics: " + analyticsEvent);
			sent.Add(analyticsEvent);
		}
	}
}
