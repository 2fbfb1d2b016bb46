using UnityEngine;
using Soomla;
using Soomla.Store;
using Soomla.Store.Example;
/// <summary>
/// This class defines our game's economy, or, it defines:
/// 
/// 1. Virtual Currencies
/// 2. Virtual Goods
/// 3. Virtual Currency Packs
/// 4. Virtual Categories
/// </summary>
namespace Soomla.Store.Example
{
	/// <summary>
	/// Economy with one currency, three coin packs, and no goods or categories.
	/// </summary>
	public class TelberaAssets : IStoreAssets 
	{
		/** Virtual Currencies **/
		


		public const string COINS_CURRENCY_ITEM_ID = "currency_coins";
		/// <summary>
		/// Each product id is also passed to PurchaseWithMarket, so it names the market purchase as
		/// well as the pack.
		/// </summary>
		public const string TENCOINS_PACK_PRODUCT_ID = "10_coins";
		public const string FIFTYCOINS_PACK_PRODUCT_ID = "50_coins";
		public const string HUNDREDCOINS_PACK_PRODUCT_ID = "100_coins";


		/// <summary>
		/// Every pack grants this currency through COINS_CURRENCY_ITEM_ID, so the id and the packs
		/// must agree.
		/// </summary>
		public static VirtualCurrency COINS_CURRENCY = new VirtualCurrency(
			"Coins",														// name
			"",														// description
			COINS_CURRENCY_ITEM_ID												// item id

			); 

		/// <summary>
		/// Packs grant 10, 50 or 100 coins for 0.99, 2.99 or 4.99. That is about 0.099, 0.060 and
		/// 0.050 per coin, so bigger packs are cheaper per coin.
		/// </summary>
		public static VirtualCurrencyPack TENCOINS_PACK = new VirtualCurrencyPack(
			"10 Coins",													// name
			"This purchase will grant you 10 coins.", 				// description
			TENCOINS_PACK_PRODUCT_ID, 													//product id
			10, 													// currency amount
			COINS_CURRENCY_ITEM_ID,												// currency item id
			new PurchaseWithMarket(TENCOINS_PACK_PRODUCT_ID, 0.99)					// purchase type						
			); 

		public static VirtualCurrencyPack FIFTYCOINS_PACK = new VirtualCurrencyPack(
			"50 Coins",													// name
			"This purchase will grant you 50 coins.", 				// description
			FIFTYCOINS_PACK_PRODUCT_ID, 													//product id
			50, 													// currency amount
			COINS_CURRENCY_ITEM_ID,												// currency item id
			new PurchaseWithMarket(FIFTYCOINS_PACK_PRODUCT_ID, 2.99)					// purchase type						
			); 

		public static VirtualCurrencyPack HUNDREDCOINS_PACK = new VirtualCurrencyPack(
			"100 Coins",													// name
			"This purchase will grant you 100 coins.", 				// description
			HUNDREDCOINS_PACK_PRODUCT_ID, 													//product id
			100, 													// currency amount
			COINS_CURRENCY_ITEM_ID,												// currency item id
			new PurchaseWithMarket(HUNDREDCOINS_PACK_PRODUCT_ID, 4.99)					// purchase type						
			);

		/** IStoreAssets **/

		/// <summary>
		/// see parent.
		/// </summary>
		public int GetVersion() {
			return 0;
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{COINS_CURRENCY};
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualGood[] GetGoods() {
			// Returns empty arrays, not null, where there is nothing to list.
			return new VirtualGood[0];
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{TENCOINS_PACK, FIFTYCOINS_PACK, HUNDREDCOINS_PACK};
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}
	}
}
