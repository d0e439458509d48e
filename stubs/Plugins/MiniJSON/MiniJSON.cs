// Stands in for the MiniJSON plug-in: jsonDecode parses JSON text (through Newtonsoft.Json) into
// Hashtable for objects, ArrayList for arrays, double for numbers, string, bool or null, and
// returns null when the text is not valid JSON.
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class MiniJSON
{
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		// Dates stay strings, as MiniJSON leaves them.
		JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
		try { return Convert(JToken.ReadFrom(reader)); }
		catch (JsonReaderException) { return null; }
	}

	static object Convert(JToken token)
	{
		switch (token.Type)
		{
		case JTokenType.Object:
			Hashtable table = new Hashtable();
			foreach (JProperty p in ((JObject)token).Properties()) table[p.Name] = Convert(p.Value);
			return table;
		case JTokenType.Array:
			ArrayList list = new ArrayList();
			foreach (JToken item in (JArray)token) list.Add(Convert(item));
			return list;
		case JTokenType.Integer:
		case JTokenType.Float:
			return token.Value<double>();
		case JTokenType.Boolean:
			return token.Value<bool>();
		case JTokenType.Null:
			return null;
		default:
			return (string)token;
		}
	}
}
