namespace TelraTia.AdvertisementHelperModule
{
	public static class DataExtensions
	{
		/// <summary>
		/// The value as a T; the ad settings hold their entries typed already.
		/// </summary>
		public static T ConvertTo<T>(this object value)
		{
			return (T)value;
		}
	}
}
