// Stands in for the JsonFx plug-in's JsonFx.Json.JsonReader: Deserialize(string, Type) maps a JSON
// object onto the target type's public fields and properties, handing the work on to Newtonsoft.Json.
// Newtonsoft converts a JSON number to a string member and a numeric string to a number member,
// as the target type's members need.
using System;
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		public static object Deserialize(string value, Type type)
		{
			return JsonConvert.DeserializeObject(value, type);
		}
	}
}
