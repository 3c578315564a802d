using System.Text.Json;

namespace TelraTia.AdvertisementHelperModule
{
	public static class DataExtensions
	{
		private static readonly JsonSerializerOptions CONVERT_OPTIONS = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// Copies a parsed data value (dictionaries, lists, numbers, strings) into a T with the same
		/// shape; a value that already is a T is returned as it is.
		/// </summary>
		public static T ConvertTo<T>(this object value)
		{
			if (value is T)
			{
				return (T)value;
			}
			return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value, CONVERT_OPTIONS), CONVERT_OPTIONS);
		}
	}
}
