// Replacement for the Soomla store plugin, which no registry serves: the economy of an IStoreAssets,
// balances kept in PlayerPrefs under the item id, and purchases of packs through Market.
// Market is a stand-in for the phone's billing service: it answers unpaid unless a test sets paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualItem
	{
		public string Name, Description, ItemId;

		public VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualGood { }
	public class VirtualCategory { }
	public class PurchaseType { }

	public class MarketItem
	{
		public string ProductId;
		public double Price;
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem { ProductId = productId, Price = price };
		}
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
	}

	public static class SoomlaStore
	{
		internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		public static void Initialize(IStoreAssets assets)
		{
			items = assets.GetCurrencies().Concat<VirtualItem>(assets.GetCurrencyPacks()).ToDictionary(i => i.ItemId);
			StoreEvents.OnSoomlaStoreInitialized();
		}
	}

	public static class StoreInventory
	{
		public static int GetItemBalance(string itemId) { return PlayerPrefs.GetInt(itemId); }

		public static void GiveItem(string itemId, int amount)
		{
			PlayerPrefs.SetInt(itemId, GetItemBalance(itemId) + amount);
			PlayerPrefs.Save();
		}

		public static void TakeItem(string itemId, int amount) { GiveItem(itemId, -amount); }

		// An unknown id throws; so does a purchase that the market does not answer paid. A paid one
		// gives the pack's coins and raises OnMarketPurchase.
		public static void BuyItem(string itemId)
		{
			VirtualItem item;
			if (!SoomlaStore.items.TryGetValue(itemId, out item))
				throw new Exception("no item " + itemId);
			var pack = (VirtualCurrencyPack)item;
			Market.Buy(((PurchaseWithMarket)pack.PurchaseType).MarketItem.ProductId);
			GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
			StoreEvents.OnMarketPurchase(pack, "", new Dictionary<string, string>());
		}
	}

	public static class Market
	{
		public static bool paid;

		public static void Buy(string productId)
		{
			if (!paid)
				throw new Exception("the market did not answer paid for " + productId);
		}
	}
}
