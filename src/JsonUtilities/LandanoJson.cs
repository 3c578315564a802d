/*
 * jsonEncode writes into an in-memory buffer through Write, which recurses into nested values and
 * hands every leaf to JsonSerializer.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace JsonUtilities
{
	/// <summary>
	/// Writes data values as JSON: key-value lists as objects, other lists as arrays, and strings,
	/// numbers and booleans.
	/// </summary>
	public static class LandanoJson
	{
		public static string jsonEncode(object value, bool prettyPrint)
		{
			MemoryStream stream = new MemoryStream();
			// Disposing the writer flushes it, so the stream is read only after the using block
			// ends.
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint }))
			{
				Write(writer, value);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		private static void Write(Utf8JsonWriter writer, object value)
		{
			// Tested before the list case, since such pairs are also enumerable and would
			// otherwise become an array.
			if (value is IEnumerable<KeyValuePair<string, object>> pairs)
			{
				writer.WriteStartObject();
				foreach (KeyValuePair<string, object> pair in pairs)
				{
					writer.WritePropertyName(pair.Key);
					Write(writer, pair.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is IEnumerable list && !(value is string))
			{
				writer.WriteStartArray();
				foreach (object item in list)
				{
					Write(writer, item);
				}
				writer.WriteEndArray();
			}
			else
			{
				// Strings, numbers, booleans and null land here.
				JsonSerializer.Serialize(writer, value);
			}
		}
	}
}
