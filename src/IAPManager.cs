/*
 * Passes product choices to the GoogleIAB billing plug-in: each method picks protocol strings from
 * the static table by index, and QueryInventory sends all six at once, in table order.
 */
using System;

/// <summary>
/// The products on sale through the billing plug-in: 0 to 2 are hearts, 3 to 5 oil.
/// </summary>
public class IAPManager
{
	static ProductData[] products = new ProductData[]
	{
		new ProductData("heart30", 0, 30),
		new ProductData("heart70", 1, 70),
		new ProductData("heart200", 2, 200),
		new ProductData("oil30", 3, 30),
		new ProductData("oil70", 4, 70),
		new ProductData("oil200", 5, 200)
	};

	static public void Init()
	{
		GoogleIAB.init("YOUR_PUBLIC_KEY");
	}

	static public void QueryInventory()
	{
		GoogleIAB.queryInventory(Array.ConvertAll(products, p => p.protocol));
	}

	/// <summary>
	/// The index must be 0 to 5; any other value throws IndexOutOfRangeException before the plug-in
	/// is called.
	/// </summary>
	static public void RequestPurchase(int index)
	{
		GoogleIAB.purchaseProduct(products[index].protocol);
	}

	static public void ConsumeProduct(int index)
	{
		GoogleIAB.consumeProduct(products[index].protocol);
	}
}
