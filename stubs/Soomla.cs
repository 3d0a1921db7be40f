// Stand-in for the Soomla store and the Bazaar market: the members that src/ calls; the market answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    /// <summary>
    /// The catalogue that the store is started with.
    /// </summary>
    public interface IStoreAssets
    {
        VirtualGood[] GetGoods();
    }

    public class PurchasableVirtualItem
    {
        public string ItemId;
    }

    public class VirtualGood : PurchasableVirtualItem
    {
    }

    public class EquippableVG : VirtualGood
    {
    }

    public class UpgradeVG : VirtualGood
    {
    }

    public class VirtualCurrency
    {
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets Assets;

        public static void Initialize(IStoreAssets storeAssets)
        {
            Assets = storeAssets;
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }
    }

    /// <summary>
    /// Buys through the market, which answers unpaid unless a test's own call sets MarketAnswersPaid.
    /// </summary>
    public static class StoreInventory
    {
        internal static bool MarketAnswersPaid;

        public static void BuyItem(string itemId)
        {
            var item = SoomlaStore.Assets?.GetGoods().FirstOrDefault(g => g.ItemId == itemId);
            if (item == null)
            {
                SoomlaUtils.LogError("StoreInventory", "no item with id " + itemId);
                return;
            }
            StoreEvents.OnMarketPurchaseStarted?.Invoke(item);
            // This market answers at once inside BuyItem: it cancels unless MarketAnswersPaid is
            // set, and a paid answer carries an empty payload and extras. The real store opens the
            // market's purchase flow, and its events come after the player answers.
            if (MarketAnswersPaid)
            {
                StoreEvents.OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>());
            }
            else
            {
                StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
            }
        }
    }

    public static class SoomlaUtils
    {
        public static void LogError(string tag, string message) => Console.Error.WriteLine(tag + ": " + message);
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem> OnMarketRefund, OnMarketPurchaseStarted, OnItemPurchaseStarted, OnMarketPurchaseCancelled;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<EquippableVG> OnGoodEquipped, OnGoodUnEquipped;
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action<bool> OnRestoreTransactionsFinished;
        public static Action OnBillingSupported, OnBillingNotSupported, OnRestoreTransactionsStarted, OnSoomlaStoreInitialized, OnIabServiceStarted, OnIabServiceStopped;
    }
}
