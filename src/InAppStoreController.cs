/*
 * Reports whether any product the store lists is unlocked on this device.
 */
using System.Linq;

public class InAppStoreController : Singleton<InAppStoreController>
{
	public bool HasUserPurchasedProducts()
	{
		return InAppStore.Instance.Products.Any(product => InAppStore.Instance.IsProductUnlocked(product.Name));
	}
}
