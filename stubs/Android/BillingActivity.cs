// Stand-in for the Google Play store as com.pribenex.findingwind.BillingActivity reaches it: purchases stay unpaid unless a test calls SetPaid.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace com.pribenex.findingwind
{
	public class BillingActivity
	{
		static string target, callback;
		static readonly HashSet<string> paid = new();

		// a test's own call: the next BuyItem of this SKU is paid
		public static void SetPaid(string sku) => paid.Add(sku);

		public static void Register()
		{
			Host.RegisterJava("com.pribenex.findingwind.BillingActivity", new BillingActivity());
		}

		static string FilePath => Path.Combine(Host.DataDir, "billing.json");	// owned, not yet consumed purchases: sku -> purchase data

		static Dictionary<string, string> Owned() => File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

		static void Save(Dictionary<string, string> owned)
		{
			Directory.CreateDirectory(Host.DataDir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(owned));
		}

		static void Send(string method, string arg) => Host.UnitySendMessage(target, method, arg);

		public void Init(string obj, string method) => (target, callback) = (obj, method);

		public void Destroy() => target = null;

		// SKUs cash_1..cash_5 are the game server's crystal packs
		public void GetInventoryData(string items)
		{
			// Prices here come from the fixed US-dollar table GameServer.PackUsd, picked by the
			// SKU's last digit, while Google Play reports each SKU's listed price in the buyer's
			// currency.
			Send(callback, "ItemInfoData|" + string.Join("|", items.Split(' ').Select(sku => sku + "|$" + GameServer.PackUsd[sku[^1] - '1'].ToString("0.00", CultureInfo.InvariantCulture))));
			foreach (KeyValuePair<string, string> purchase in Owned())
			{
				Send(callback, "InventoryData|" + purchase.Key + "|" + purchase.Value);
			}
		}

		public void BuyItem(string sku, string payload)
		{
			Dictionary<string, string> owned = Owned();
			if (owned.ContainsKey(sku) || !paid.Remove(sku))
			{
				Host.Print("[store] " + sku + (owned.ContainsKey(sku) ? ": already owned" : ": not paid"));
				Send("CallBackBuyFaild", "");
				return;
			}
			string token = sku + "." + Host.Now.Ticks;
			// Google Play also signs each purchase record; no signature is produced here.
			owned[sku] = JsonSerializer.Serialize(new Dictionary<string, object> { ["orderId"] = "GPA." + token, ["packageName"] = "com.pribenex.findingwind", ["productId"] = sku,
				["purchaseTime"] = new System.DateTimeOffset(Host.Now).ToUnixTimeMilliseconds(), ["purchaseState"] = 0, ["developerPayload"] = payload, ["purchaseToken"] = token });
			Save(owned);
			Host.Print("[store] " + sku + ": paid");
			Send(callback, "PurchaseFinished|" + sku + "|" + owned[sku]);
		}

		public void ConsumeItem(string sku)
		{
			Dictionary<string, string> owned = Owned();
			if (sku == null || !owned.Remove(sku, out string data))
			{
				Host.Print("[store] " + sku + ": nothing to consume");
				return;
			}
			Save(owned);
			Host.Print("[store] " + sku + ": consumed");
			Send(callback, "ConsumeFinished|" + sku + "|" + data);
		}
	}
}
