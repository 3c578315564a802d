/*
 * Records a cross-promotion telemetry event with a location tag whenever this button fires, then
 * runs the ordinary button behaviour.
 */
using UnityEngine; 
using TelraTia;

public class MoreAppsUIButton : UIButton 
{
	public const string MAIN_MENU_KEY = "MAIN_MENU";
	public const string LOCATION_MAIN_MENU =  MAIN_MENU_KEY;
	public const string LOCATION_IN_GAME = MAIN_MENU_KEY;

	#region UIButton

	/// <summary>
	/// Overridden for the more apps analytics tag
	/// </summary>
	public override void OnButtonFire()
	{
		if (FlowManager.Instance.CurrentView.Key.Equals(MAIN_MENU_KEY))
		{
			Telemetry.CrossPromotionmoreapps_Button_Tapped(LOCATION_MAIN_MENU);
		}
		else
		{
			Telemetry.CrossPromotionmoreapps_Button_Tapped(LOCATION_MAIN_MENU);
		}
		
		// Called after the telemetry call, so the current view key is read before the base fire
		// can switch views.
		base.OnButtonFire();
	}

	#endregion
}
