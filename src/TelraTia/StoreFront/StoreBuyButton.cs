using TelraTia.AgeGates;

namespace TelraTia.StoreFront
{
	/// <summary>
	/// Buy button of a store pack: while IsAgeGateEnabled it fires only once the age gate is
	/// answered right.
	/// </summary>
	public class StoreBuyButton : UIButton
	{
		public bool IsAgeGateEnabled { get; set; }

		public override void OnButtonFire()
		{
			if (IsAgeGateEnabled)
			{
				AgeGateBuilder builder = new AgeGateBuilder();
				builder.Succeeded += () => base.OnButtonFire();
				builder.ShowAgeGate();
			}
			else
			{
				base.OnButtonFire();
			}
		}
	}
}
