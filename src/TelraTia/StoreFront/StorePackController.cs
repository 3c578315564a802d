using UnityEngine;

namespace TelraTia.StoreFront
{
	/// <summary>
	/// One pack of the store: its buy button buys the product ProductID.
	/// </summary>
	public class StorePackController : MonoBehaviour
	{
		public string m_ProductID;
		public StoreBuyButton m_BuyButton;

		public string ProductID
		{
			get { return m_ProductID; }
		}

		protected virtual void Start()
		{
			m_BuyButton.ButtonFiredResponse += HandleBuyButtonFired;
			InAppStore.Instance.m_PurchaseSucceeded += OnPurchasesSucceeded;
		}

		protected virtual void OnDestroy()
		{
			m_BuyButton.ButtonFiredResponse -= HandleBuyButtonFired;
			if (!InAppStore.IsInstanceNull)
			{
				InAppStore.Instance.m_PurchaseSucceeded -= OnPurchasesSucceeded;
			}
		}

		protected virtual void OnBuyButtonClicked(string packName)
		{
			InAppStore.Instance.BuyProduct(packName);
		}

		/// <summary>
		/// Any purchase; once this pack's product is bought its buy button takes no more presses.
		/// </summary>
		protected virtual void OnPurchasesSucceeded(string productName)
		{
			if (productName == ProductID)
			{
				m_BuyButton.m_IsEnabled = false;
			}
		}

		private void HandleBuyButtonFired()
		{
			OnBuyButtonClicked(ProductID);
		}
	}
}
