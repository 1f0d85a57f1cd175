/*
 * Relays billing plugin events to the game. It subscribes to the manager's static events while
 * enabled and logs each one to the console and, through DebugPrint, to MainGUI. It forwards only
 * the two events that change the game. Billing support goes to the MainGUI cached in Start. A
 * successful purchase is broadcast by name to the object called Main Camera, where a component
 * such as GUIShop grants the goods.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleIABEventListener : MonoBehaviour {
	private GUIShop shop;
	private MainGUI gui;
			
	// Use this for initialization
	void Start () {
		shop = GetComponent<GUIShop>();
		gui = GetComponent<MainGUI>();
	}

	/// <summary>
	/// The manager's events are static, so every handler added here must be removed in OnDisable,
	/// or it would keep firing after this component is disabled or destroyed.
	/// </summary>
	void OnEnable() {
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}


	void OnDisable() {
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	void billingSupportedEvent() {
		Debug.Log( "billingSupportedEvent" );
		DebugPrint( "billingSupportedEvent" );
		// Relies on Start having cached MainGUI from this same object.
		gui.BillingSupportedEvent();
	}
	
	
	void billingNotSupportedEvent( string error ) {
		Debug.Log( "billingNotSupportedEvent: " + error );
		DebugPrint( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
		Debug.Log( "queryInventorySucceededEvent" );
		DebugPrint( "queryInventorySucceededEvent" );
		// Dumps the purchase and SKU lists through the plugin's logging helper; the inventory is
		// not otherwise used.
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}
	
	
	void queryInventoryFailedEvent( string error ) {
		Debug.Log( "queryInventoryFailedEvent: " + error );
		DebugPrint( "queryInventoryFailedEvent: " + error );
	}
		
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		DebugPrint( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase ) {
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		DebugPrint( "purchaseSucceededEvent: " + purchase );
		// SendMessage calls a parameterless purchaseSucceededEvent on every component of that
		// object; the purchase details are not passed on, so the receiver must already know which
		// product was bought.
		GameObject go = GameObject.Find( "Main Camera" );
		if( go )
			go.SendMessage( "purchaseSucceededEvent" );
	}
	
	
	/// <summary>
	/// Failures are written only to the console, not through DebugPrint.
	/// </summary>
	void purchaseFailedEvent( string error ) {
		Debug.Log( "purchaseFailedEvent: " + error );
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase ) {
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		DebugPrint( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error ) {
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		DebugPrint( "consumePurchaseFailedEvent: " + error );
	}
		
	/// <summary>
	/// Looks up Main Camera on every call and returns quietly when it has no MainGUI, so the debug
	/// text is dropped instead of raising an error.
	/// </summary>
	private void DebugPrint(string text) {
		GameObject camera = GameObject.Find("Main Camera");
		MainGUI gui = camera.GetComponent<MainGUI>();
		if(gui == null) {
			return;
		}
		
		gui.DebugPrint(text);
	}
}
