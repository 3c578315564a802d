using System.Collections.Generic;

/// <summary>
/// A product of the store, named as the pack it sells.
/// </summary>
public class InAppStoreProduct
{
	public string Name { get; set; }
	public decimal Price { get; set; }
	/// <summary>
	/// The price before the sale, 0 when there is none.
	/// </summary>
	public decimal OriginalPrice { get; set; }
	public bool IsOnSale { get; set; }
	/// <summary>
	/// The packs that buying this product unlocks.
	/// </summary>
	public List<string> ProductNamesToUnlock { get; set; } = new List<string>();
}
