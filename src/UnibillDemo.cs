/*
 * Keeps one persistent object that starts the Unibill billing system and logs its events. Start
 * keeps the first instance, destroys later ones, checks that the inventory resource loads,
 * subscribes handlers and only then calls Unibiller.Initialise. Restore results and completed
 * purchases are forwarded to SDKManager; the other events are only logged.
 */
using UnityEngine;
using System;
using System.IO;
using Unibill.Impl;
using UnibillMiniJSON;
[AddComponentMenu("Unibill/UnibillDemo")]
public class UnibillDemo : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to run Start; Instance returns null before that.
    /// </summary>
    private static UnibillDemo instance = null;

    public static UnibillDemo Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
	void Start ()
	{
	    if (instance != null)
	    {
	        // A later copy removes itself before subscribing, so the handlers are added only by
	        // the first instance.
	        DestroyImmediate(gameObject);
            return;
	    }

        instance = this;

        DontDestroyOnLoad(gameObject);

	    // Without the inventory resource the object deactivates itself and billing is never
	    // initialised.
	    if (Resources.Load("unibillInventory.json") == null)
	    {
	        Debug.LogError("You must define your purchasable inventory within the inventory editor!");
	        gameObject.SetActive(false);
	        return;
	    }
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
	    Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onPurchaseDeferred += onDeferred;

        Unibiller.onDownloadProgressedEvent += (string item, int progress) => {
            Debug.Log (item + " " + progress);
        };

        Unibiller.onDownloadFailedEvent += (string arg1, string arg2) => {
            Debug.LogError(arg2);
        };

        Unibiller.onDownloadCompletedEventString += (string obj, string dir) => {
            Debug.Log("Completed download: " + obj);
            var directory = new DirectoryInfo(dir);
            foreach (var file in directory.GetFiles()) {
                Debug.Log(file.Name);
                // Only files whose names end in txt and that are under 10000 bytes are printed in
                // full.
                if (file.Name.EndsWith("txt") && file.Length < 10000) {
                    Debug.Log(Unibill.Impl.Util.ReadAllText(file.FullName));
                }
            }
        };

		// The handlers are attached before this call, so they are in place for any events it
		// raises.
		Unibiller.Initialise();
	}
	
    void onBillerReady(UnibillState state)
    {
        Debug.Log("onBillerReady:" + state);
    }

    void onTransactionsRestored(bool success) {
        Debug.Log("Transactions restored.");
        SDKManager.Instance().onTransactionsRestoredEvent(success);
    }

	// Event handler.
	private void onPurchased(PurchaseEvent e)
	{
        SDKManager.Instance().OnBuy();
        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name,
			Unibiller.GetPurchaseCount(e.PurchasedItem)));
    }
	
    void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
    }

    void onDeferred(PurchasableItem item)
    {
        Debug.Log("Purchase deferred blud: " + item.Id);
    }

    void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
    }
}
