// Stand-in for the device's billing store (the platform's in-app purchases): answers every purchase unpaid, except for a product a test's own call has marked bought on the player's store account.
using System.Collections.Generic;
using UnityEngine;

namespace Device
{
	public static class BillingStore
	{
		static readonly List<string> s_Bought = new List<string>();

		/// <summary>Country of the player's store account.</summary>
		public static string Country { get; set; } = "US";

		/// <summary>Marks the product bought on the player's account: for tests only.</summary>
		public static void MarkBought(string productId)
		{
			if (!s_Bought.Contains(productId))
			{
				s_Bought.Add(productId);
			}
		}

		/// <summary>Asks the player to pay for the product: paid only when the account holds it.</summary>
		public static bool Purchase(string productId)
		{
			bool paid = s_Bought.Contains(productId);
			EngineHost.Print("[store] buy " + productId + (paid ? ": paid" : ": not paid"));
			return paid;
		}

		/// <summary>The products the account holds.</summary>
		public static List<string> Restore()
		{
			return new List<string>(s_Bought);
		}

		public static void Reset()
		{
			s_Bought.Clear();
			Country = "US";
		}
	}
}
