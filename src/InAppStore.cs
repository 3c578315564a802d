using System;
using System.Collections.Generic;
using System.Text.Json;
using Device;
using TelraTia.Telemetry;
using UnityEngine;

/// <summary>
/// The store: its products (Resources/Products.json), the ones the player owns (kept by the
/// SaveManager), and purchases and restores through the device's billing store.
/// </summary>
public class InAppStore : SingletonComponent<InAppStore>
{
	private const string PRODUCTS_RESOURCE = "Products";
	private const string UNLOCKED_PRODUCTS_KEY = "UNLOCKED_PRODUCTS";

	public Action<string> m_PurchaseSucceeded;
	public Action<List<string>> m_RestoreSucceeded;

	private HashSet<string> m_UnlockedProducts;

	public List<InAppStoreProduct> Products { get; private set; }

	/// <summary>
	/// Country of the player's store account.
	/// </summary>
	public string StoreCountry
	{
		get { return BillingStore.Country; }
	}

	private void Awake()
	{
		Products = JsonSerializer.Deserialize<List<InAppStoreProduct>>(Resources.Load<TextAsset>(PRODUCTS_RESOURCE).text);
		m_UnlockedProducts = new HashSet<string>(SaveManager.Instance.Load(UNLOCKED_PRODUCTS_KEY, string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries));
		TelemetryLocationInfo.StoreLocation = StoreCountry;
	}

	/// <summary>
	/// Restores what the store account owns and this device has not recorded yet.
	/// </summary>
	private void Start()
	{
		List<string> restored = BillingStore.Restore().FindAll(productName => !m_UnlockedProducts.Contains(productName));
		if (restored.Count > 0)
		{
			Unlock(restored);
			if (m_RestoreSucceeded != null)
			{
				m_RestoreSucceeded(restored);
			}
		}
	}

	public bool IsProductUnlocked(string productName)
	{
		return m_UnlockedProducts.Contains(productName);
	}

	/// <summary>
	/// The product, or null when the store does not sell it.
	/// </summary>
	public InAppStoreProduct GetProduct(string productName)
	{
		return Products.Find(product => product.Name == productName);
	}

	/// <summary>
	/// The product when buying it unlocks other packs, else null.
	/// </summary>
	public InAppStoreProduct GetUnlockableProduct(string productName)
	{
		return Products.Find(product => product.Name == productName && product.ProductNamesToUnlock.Count > 0);
	}

	public bool IsOnSale(string productName)
	{
		InAppStoreProduct product = GetProduct(productName);
		return product != null && product.IsOnSale;
	}

	/// <summary>
	/// Whether the sale is worth showing the price it had before.
	/// </summary>
	public bool ShowOriginalPrice(InAppStoreProduct product)
	{
		return product.OriginalPrice > product.Price;
	}

	public decimal GetOriginalSalePrice(InAppStoreProduct product)
	{
		return product.OriginalPrice;
	}

	/// <summary>
	/// Asks the billing store for the product; once paid it is unlocked and m_PurchaseSucceeded told.
	/// </summary>
	public void BuyProduct(string productName)
	{
		if (BillingStore.Purchase(productName))
		{
			Unlock(new List<string> { productName });
			if (m_PurchaseSucceeded != null)
			{
				m_PurchaseSucceeded(productName);
			}
		}
	}

	private void Unlock(List<string> productNames)
	{
		m_UnlockedProducts.UnionWith(productNames);
		SaveManager.Instance.Save(UNLOCKED_PRODUCTS_KEY, string.Join(",", m_UnlockedProducts));
	}
}
