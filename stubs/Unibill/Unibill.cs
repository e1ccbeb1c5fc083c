// Stand-in for the Unibill in-app purchase library. Initialise reads the inventory
// (src/Resources/unibillInventory.json.txt: the purchasable items' ids and names) and reports the
// biller ready, or a critical error without one. No store is reached: purchases never complete, so
// every purchase count is 0. The callbacks are plain delegates, so that a test may call one as a store
// would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id;
    public string name;
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem;
    public string Receipt;

    public PurchaseEvent(PurchasableItem item, string receipt)
    {
        PurchasedItem = item;
        Receipt = receipt;
    }
}

public static class Unibiller
{
    public static Action<UnibillState> onBillerReady;
    public static Action<bool> onTransactionsRestored;
    public static Action<PurchasableItem> onPurchaseCancelled, onPurchaseFailed, onPurchaseDeferred;
    public static Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static Action<string, int> onDownloadProgressedEvent;
    public static Action<string, string> onDownloadFailedEvent, onDownloadCompletedEventString;

    static readonly List<PurchasableItem> items = new List<PurchasableItem>();

    static Unibiller()
    {
        Engine.AddResetter(() =>
        {
            onBillerReady = null;
            onTransactionsRestored = null;
            onPurchaseCancelled = onPurchaseFailed = onPurchaseDeferred = null;
            onPurchaseCompleteEvent = null;
            onDownloadProgressedEvent = null;
            onDownloadFailedEvent = onDownloadCompletedEventString = null;
            items.Clear();
        });
    }

    public static void Initialise()
    {
        items.Clear();
        TextAsset inventory = Resources.Load("unibillInventory.json") as TextAsset;
        if (inventory != null)
        {
            using (JsonDocument doc = JsonDocument.Parse(inventory.text))
            {
                foreach (JsonElement item in doc.RootElement.GetProperty("purchasableItems").EnumerateArray())
                    items.Add(new PurchasableItem { Id = item.GetProperty("id").GetString(), name = item.GetProperty("name").GetString() });
            }
        }
        UnibillState state = items.Count > 0 ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR;
        if (onBillerReady != null) onBillerReady(state);
    }

    public static int GetPurchaseCount(PurchasableItem item) { return 0; }
}

namespace Unibill.Impl
{
    public static class Util
    {
        public static string ReadAllText(string path) { return File.ReadAllText(path); }
    }
}

namespace UnibillMiniJSON { internal static class Namespace { } }
