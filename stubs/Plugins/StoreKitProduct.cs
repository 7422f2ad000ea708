// Stand-in for Prime31 StoreKit's StoreKitProduct (iOS purchase plugin, outside code, not
// available here): one App Store product as the native side describes it; ToString gives the
// line the game logs.
public class StoreKitProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string currencyCode;

	public override string ToString()
	{
		return string.Format("<StoreKitProduct>\nID: {0}\nTitle: {1}\nDescription: {2}\nPrice: {3}\nCurrency: {4}",
			productIdentifier, title, description, price, currencyCode);
	}
}
