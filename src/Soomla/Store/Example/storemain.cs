using UnityEngine;
using Soomla.Store;
using UnityEngine.Analytics;
using System.Collections.Generic;

namespace Soomla.Store.Example
{
    /// <summary>
    /// Initializes the game's store economy, reads and changes the coin balance
    /// and starts the purchase of coin packs.
    /// </summary>
    public class storemain : MonoBehaviour {
        private Vector3 scale;
        public GameManager controller;
        private int coins;

        /// <summary>
        /// Shared across scenes; the first instance to wake keeps it, and later copies remove
        /// themselves in Awake.
        /// </summary>
        static storemain instance = null;

        void Awake() {
            if (instance == null) {
                instance = this;
                DontDestroyOnLoad(gameObject);
            } else
                Destroy (this);
        }




        private void Start() {

            // Subscribe before Initialize so the initialized event is not missed if it fires
            // during initialization.
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
            StoreEvents.OnMarketPurchase += onMarketPurchase;
            SoomlaStore.Initialize (new TelberaAssets ());
            // Refreshes the coin display through the controller, which must be assigned in the
            // inspector or this line throws.
            controller.updateCoins();
        }

        /** Event Handlers **/
        public void onSoomlaStoreInitialized () {
        }

        // BuyItem only starts the purchase; the market confirms a paid one here, so only that is
        // reported. The currency is fixed here and is not read from the store.
        public void onMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
            Analytics.Transaction(pvi.ItemId,(decimal)((PurchaseWithMarket)pvi.PurchaseType).MarketItem.Price,"USD",null,null);
        }

        public int updateCoins() {
            // Caches the balance in the field as well as returning it.
            coins = StoreInventory.GetItemBalance(TelberaAssets.COINS_CURRENCY_ITEM_ID);
            return coins;
        }

        public void addCoin(int coinsToAdd) {
            StoreInventory.GiveItem (TelberaAssets.COINS_CURRENCY_ITEM_ID, coinsToAdd);
        }

        public void removeCoin(int coinsToRemove) {
            StoreInventory.TakeItem (TelberaAssets.COINS_CURRENCY_ITEM_ID, coinsToRemove);
        }
        // Update is called once per frame
        void Update()
        {
        }

        public void BuyTen() {
            try {
                StoreInventory.BuyItem(TelberaAssets.TENCOINS_PACK_PRODUCT_ID);

            }
            catch (System.Exception e)
            {
                Debug.Log("SOOMLA/UNITY" + e.Message);//shows error in the console
            }


        }

        public void BuyFifty() {
            try {
                StoreInventory.BuyItem(TelberaAssets.FIFTYCOINS_PACK_PRODUCT_ID);
            }
            catch (System.Exception e)
            {
                Debug.Log("SOOMLA/UNITY" + e.Message);//shows error in the console
            }
        }

        public void BuyHundred() {
            try {
                StoreInventory.BuyItem(TelberaAssets.HUNDREDCOINS_PACK_PRODUCT_ID);
            }
            catch (System.Exception e)
            {
                Debug.Log("SOOMLA/UNITY" + e.Message);//shows error in the console
            }
        }
    }
}
