/*
 * Exposes static wrappers over native StoreKit functions linked into the iOS build with
 * DllImport("__Internal"). Each wrapper calls native code only on the iPhone player; elsewhere it
 * does nothing, returns false or returns an empty list. purchaseProduct stores success and failure
 * delegates in static fields; the instance handlers below log results, and the purchase handlers
 * forward them to those stored delegates.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;


public delegate void OnStoreKitPurchaseProductSuccessCallback(string productIdentifier, string receipt, int quantity);
public delegate void OnStoreKitPurchaseProductFailedCallback(string error);

public class StoreKitBinding:MonoBehaviour
{
    //calback for iap
    static OnStoreKitPurchaseProductSuccessCallback onStoreKitPurchaseProductSuccessCallback = null;
    /// <summary>
    /// Set only by purchaseProduct and only when non-null, so passing null keeps the earlier
    /// delegate.
    /// </summary>
    static OnStoreKitPurchaseProductFailedCallback onStoreKitPurchaseProductFailedCallback = null;


    // determines if the user is allowed to make purchases
    [DllImport("__Internal")]
    static extern bool _storeKitCanMakePayments();


    // kicks off the request to get pricing/product data
    [DllImport("__Internal")]
    static extern void _storeKitRequestProductData( string productIdentifier );

    // kicks off the payment sequence
    [DllImport("__Internal")]
    static extern void _storeKitPurchaseProduct( string productIdentifier, int quantity );

    // tells StoreKit to restore any transaction that may have been completed already
    [DllImport("__Internal")]
    static extern void _storeKitRestoreCompletedTransactions();

    // validates the receipts against production and sandbox servers
    [DllImport( "__Internal" )]
    static extern void _storeKitValidateReceipt( string base64EncodedTransactionReceipt, bool isTest );

    // validates the auto renewable receipts against production and sandbox servers
    [DllImport( "__Internal" )]
    static extern void _storeKitValidateAutoRenewableReceipt( string base64EncodedTransactionReceipt, string secret, bool isTest );

    // gets all saved transactions
    [DllImport( "__Internal" )]
    static extern string _storeKitGetAllSavedTransactions();


    /// <summary>
    /// Off iOS this reports false without touching native code.
    /// </summary>
    public static bool canMakePayments()
    {
        if( Application.platform == RuntimePlatform.IPhonePlayer )
            return _storeKitCanMakePayments();
        return false;
    }
    
    
    public static void requestProductData( string productIdentifier )
    {
        if( Application.platform == RuntimePlatform.IPhonePlayer )
            _storeKitRequestProductData( productIdentifier );
    }
    
    
    /// <summary>
    /// Delegates are stored before the native call starts so the purchase handlers can find them.
    /// </summary>
    public static void purchaseProduct( string productIdentifier, int quantity,
        OnStoreKitPurchaseProductSuccessCallback successCallback, OnStoreKitPurchaseProductFailedCallback failedCallback )
    {
        if( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            if( successCallback != null )
                onStoreKitPurchaseProductSuccessCallback = successCallback;

            if( failedCallback != null )
                onStoreKitPurchaseProductFailedCallback =failedCallback;
            _storeKitPurchaseProduct( productIdentifier, quantity );

        }
    }
    
    
    public static void restoreCompletedTransactions()
    {
        if( Application.platform == RuntimePlatform.IPhonePlayer )
            _storeKitRestoreCompletedTransactions();
    }
    
    
    public static void validateReceipt( string base64EncodedTransactionReceipt, bool isTest )
    {
        if( Application.platform == RuntimePlatform.IPhonePlayer )
            _storeKitValidateReceipt( base64EncodedTransactionReceipt, isTest );
    }
    
    
    public static void validateAutoRenewableReceipt( string base64EncodedTransactionReceipt, string secret, bool isTest )
    {
        if( Application.platform == RuntimePlatform.IPhonePlayer )
            _storeKitValidateAutoRenewableReceipt( base64EncodedTransactionReceipt, secret, isTest );
    }
    
    
    /// <summary>
    /// The native side returns one string of records separated by "||||"; empty pieces are dropped,
    /// so "a||||||||b" gives two transactions. Off iOS the list is empty.
    /// </summary>
    public static List<StoreKitTransaction> getAllSavedTransactions()
    {
        var transactions = new List<StoreKitTransaction>();
        
        if( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            var str = _storeKitGetAllSavedTransactions();
            
            var results = str.Split( new string[] { "||||" }, System.StringSplitOptions.RemoveEmptyEntries );
            for( var i = 0; i < results.Length; i++ )
                transactions.Add( StoreKitTransaction.transactionFromString( results[i] ) );
        }
        
        return transactions;
    }



    void Start()
    {
    }
    
    
    void OnDisable()
    {

    }
    
    
    /// <summary>
    /// Logs the count, then each product.
    /// </summary>
    void productListReceived( List<StoreKitProduct> productList )
    {
        Debug.Log( "total productsReceived: " + productList.Count );
        foreach( StoreKitProduct product in productList )
            Debug.Log( product.ToString() + "\n" );
    }
    
    
    void productListRequestFailed( string error )
    {
        Debug.Log( "productListRequestFailed: " + error );
    }
    
    
    void receiptValidationSuccessful()
    {
        Debug.Log( "receipt validation successful" );
    }
    
    
    void receiptValidationFailed( string error )
    {
        Debug.Log( "receipt validation failed with error: " + error );
    }

    
    void receiptValidationRawResponseReceived( string response )
    {
        Debug.Log( "receipt validation raw response: " + response );
    }
 

    /// <summary>
    /// Failure and cancellation both go to the same failed delegate; only the error text tells them
    /// apart.
    /// </summary>
    void purchaseFailed( string error )
    {
        Debug.Log( "purchase failed with error: " + error );
        if( onStoreKitPurchaseProductFailedCallback != null )
        {
            onStoreKitPurchaseProductFailedCallback( error );
        }
    }


    void purchaseCancelled( string error )
    {
        Debug.Log( "purchase cancelled with error: " + error );
        if( onStoreKitPurchaseProductFailedCallback != null )
        {
            onStoreKitPurchaseProductFailedCallback( error );
        }
    }


    /// <summary>
    /// Passes product id, receipt and quantity unchanged to the stored success delegate, if one
    /// exists.
    /// </summary>
    void purchaseSuccessful( string productIdentifier, string receipt, int quantity )
    {
        Debug.Log( "purchased product: " + productIdentifier + ", quantity: " + quantity );
        if( onStoreKitPurchaseProductSuccessCallback != null )
        {
            onStoreKitPurchaseProductSuccessCallback( productIdentifier, receipt,quantity );
        }
    }
    
    
    /// <summary>
    /// Restore results are only logged; no delegate is called.
    /// </summary>
    void restoreTransactionsFailed( string error )
    {
        Debug.Log( "restoreTransactionsFailed: " + error );
    }
    
    
    void restoreTransactionsFinished()
    {
        Debug.Log( "restoreTransactionsFinished" );
    }
}
