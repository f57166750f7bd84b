// Stand-in for the billing plug-in's OnePF.JSON: a JSON object (name -> value), parsed and written by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace OnePF
{
	public class JSON
	{
		// Values: string, long, double, bool, null, JSON (object) or List<object> (array).
		public Dictionary<string, object> fields = new Dictionary<string, object>();

		public JSON() {}

		public JSON(string text)
		{
			serialized = text;
		}

		public string serialized
		{
			get { return JsonSerializer.Serialize(Plain(this)); }
			set
			{
				using (JsonDocument doc = JsonDocument.Parse(value))
					fields = ((JSON)Read(doc.RootElement)).fields;
			}
		}

		object Get(string key)
		{
			object v;
			return fields.TryGetValue(key, out v) ? v : null;
		}

		public int ToInt(string key) { return Convert.ToInt32(Get(key), CultureInfo.InvariantCulture); }

		public float ToFloat(string key) { return Convert.ToSingle(Get(key), CultureInfo.InvariantCulture); }

		public bool ToBoolean(string key) { return Convert.ToBoolean(Get(key), CultureInfo.InvariantCulture); }

		public string ToString(string key) { return Convert.ToString(Get(key), CultureInfo.InvariantCulture); }

		public JSON ToJSON(string key) { return Get(key) as JSON; }

		public T[] ToArray<T>(string key)
		{
			List<object> list = Get(key) as List<object> ?? new List<object>();
			return list.Select(x => x is T ? (T)x : (T)Convert.ChangeType(x, typeof(T), CultureInfo.InvariantCulture)).ToArray();
		}

		public override string ToString()
		{
			return serialized;
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				JSON json = new JSON();
				foreach (JsonProperty p in e.EnumerateObject())
					json.fields[p.Name] = Read(p.Value);
				return json;
			case JsonValueKind.Array:
				return e.EnumerateArray().Select(Read).ToList();
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return e.GetBoolean();
			}
			return null;
		}

		static object Plain(object v)
		{
			if (v is JSON)
				return ((JSON)v).fields.ToDictionary(p => p.Key, p => Plain(p.Value));
			if (v is IList)
				return ((IList)v).Cast<object>().Select(Plain).ToList();
			return v;
		}
	}
}
