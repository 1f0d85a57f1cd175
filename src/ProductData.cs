/*
 * Holds a protocol string, product index and count, all set by the constructor.
 */
using UnityEngine;

public class ProductData {
	public string protocol;
	public int productIndex;
	public int count;
	
	public ProductData(string protocol, int productIndex, int count) {
		this.protocol = protocol;
		this.productIndex = productIndex;
		this.count = count;
	}
}
