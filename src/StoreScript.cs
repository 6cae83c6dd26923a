/*
 * Sets up Google Play billing and the ad plugins in Start, and listens to billing events only
 * while enabled. A successful remove-ads purchase, or an inventory query that finds any purchase,
 * is saved in PlayerPrefs and in MainMenu's flag. An inventory query that fails, or that finds
 * nothing, starts a purchase of the single product. MainMenu.isRestoreEvent picks between the
 * restore and purchase alerts and is cleared once used.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class StoreScript : MonoBehaviour
{
	public static string[] productIDs;
	
	void Start()
	{	
        GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		// The event handlers read productIDs[0], so they depend on Start having filled this array.
		productIDs = new string[] {"sd.removeads"};
        ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
        AdMobAndroid.init("YOUR_ADMOB_AD_UNIT_ID");
    }
	
	
	/// <summary>
	/// Subscriptions to static events are paired with OnDisable, so a disabled or destroyed object
	/// stays off the delegate lists.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessfulEvent;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
	}
	void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessfulEvent;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
	}
	
	void PurchaseSuccessfulEvent( GooglePurchase purchase )
	{
		Debug.Log ("PurchaseSuccessfulEvent---------->");
        EtceteraAndroid.hideProgressDialog();
        // Any other product ID only hides the progress dialog, with no alert and no flag change.
        if (purchase.productId == productIDs[0])
        {
            PlayerPrefs.SetString("RemoveAdds", "Purchased");
            MainMenu.isRemoveAddsPurchased = true;
            if (MainMenu.isRestoreEvent)
            {
                MainMenu.isRestoreEvent = false;
                EtceteraAndroid.showAlert("Restore Sucessful", "Remove Ads Restored Successfully.", "Ok");
            }
            else
            {
                EtceteraAndroid.showAlert("Purchase Sucessful", "Remove Ads Purchased Successfully.", "Ok");
            }
        }
	}
	
	void PurchaseFailedEvent( string error )
	{
		Debug.Log ("PurchaseFailedEvent---------->");
        EtceteraAndroid.hideProgressDialog();
        EtceteraAndroid.showAlert("Purchase Failed", "Purchase Failed: " + error, "Ok");
		
	}
	
	
	void QueryInventoryFailedEvent( string error )
	{		
		Debug.Log( "queryInventoryFailedEvent: " + error );
		// A failed inventory query goes straight to a purchase attempt rather than reporting the
		// error to the player.
		GoogleIAB.purchaseProduct( productIDs[0] );
		Debug.Log ("QueryInventoryFailedEvent---------->");
	}


    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log ("queryInventorySucceededEvent---------->");
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
        // Any owned purchase counts as remove ads; the product IDs are not compared here.
        if (purchases.Count > 0)
        {
            PlayerPrefs.SetString("RemoveAdds", "Purchased");
            MainMenu.isRemoveAddsPurchased = true;
            EtceteraAndroid.hideProgressDialog();
            if (MainMenu.isRestoreEvent)
            {
                MainMenu.isRestoreEvent = false;
                EtceteraAndroid.showAlert("Restore Sucessful", "Remove Ads Restored Successfully.", "Ok");
            }
            else
            {
                EtceteraAndroid.showAlert("Alert...!!!", "Already Purchased.", "OK");
            }
        }
        else
        {
            GoogleIAB.purchaseProduct(productIDs[0]);
            // Clearing the restore flag makes the later purchase success show the purchase alert
            // instead of the restore one.
            MainMenu.isRestoreEvent = false;    
        }
    }
}
