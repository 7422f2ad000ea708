// Stand-in for Prime31 StoreKit's StoreKitTransaction (iOS purchase plugin, outside code, not
// available here): one saved App Store transaction, read from the native side's text record
// "productIdentifier|||transactionIdentifier|||receipt|||quantity".
using System;

public class StoreKitTransaction
{
	public string productIdentifier;
	public string transactionIdentifier;
	public string base64EncodedTransactionReceipt;
	public int quantity;

	public static StoreKitTransaction transactionFromString(string transactionString)
	{
		var transaction = new StoreKitTransaction();
		string[] parts = transactionString.Split(new[] { "|||" }, StringSplitOptions.None);
		if (parts.Length == 4)
		{
			transaction.productIdentifier = parts[0];
			transaction.transactionIdentifier = parts[1];
			transaction.base64EncodedTransactionReceipt = parts[2];
			int.TryParse(parts[3], out transaction.quantity);
		}
		return transaction;
	}
}
