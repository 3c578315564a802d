// Stand-in for the cross-promotion service that shows the studio's more-apps page: printed.
using UnityEngine;

namespace CrossPromotion
{
	public static class CrossPromotionService
	{
		public static void ShowMoreApps() { EngineHost.Print("[cross-promotion] more apps page"); }
	}
}
