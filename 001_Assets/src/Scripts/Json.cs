/*
 * Wraps LitJson's JsonMapper for typed and untyped reading and for writing; pretty output
 * re-parses the compact text with Newtonsoft's JToken to indent it.
 */
using LitJson;
using Newtonsoft.Json.Linq;

public static class Json
{
	public static T ToObject<T>(string json)
	{
		return JsonMapper.ToObject<T>(json);
	}

	public static JsonData ToObject(string json)
	{
		return JsonMapper.ToObject(json);
	}

	public static string ToJson(object obj, bool pretty = false)
	{
		string json = JsonMapper.ToJson(obj);
		return pretty ? JToken.Parse(json).ToString() : json;
	}
}
