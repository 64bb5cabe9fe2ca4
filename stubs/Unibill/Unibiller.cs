// stand-in for the Unibill billing plug-in, a store that is not rebuilt: it answers unpaid, so a purchase
// fails and a restore restores nothing
using System;

public class PurchasableItem
{
    public string Id;

    public PurchasableItem(string id) { Id = id; }
}

public static class Unibiller
{
    public static bool Initialised;
    public static Action<PurchasableItem> onPurchaseComplete, onPurchaseRefunded, onPurchaseCancelled, onPurchaseFailed;
    public static Action<bool> onTransactionsRestored;

    public static void Initialise() { Initialised = true; }

    public static void initiatePurchase(string id) { if (onPurchaseFailed != null) onPurchaseFailed(new PurchasableItem(id)); }

    public static void restoreTransactions() { if (onTransactionsRestored != null) onTransactionsRestored(false); }
}
