// Stand-in for the SimpleJSON plugin: the JSONNode family and JSON.Parse, with the parsing handed on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	// SimpleJSON's rule: a missing key (or a JSON null) reads as a node that == null and gives 0 / false / "".
	public class JSONNode
	{
		/// <summary>
		/// Unlike SimpleJSON, these indexers are read-only here: nodes cannot be set, added or
		/// removed. No node turns back into JSON text, because ToString is object's own.
		/// </summary>
		public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(); } }
		public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(); } }
		public virtual int Count { get { return 0; } }
		public virtual string Value { get { return ""; } }

		public double AsDouble {
			get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; }
		}
		public long AsLong {
			get { long v; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble; }
		}
		public int AsInt { get { return (int)AsLong; } }
		public float AsFloat { get { return (float)AsDouble; } }
		public bool AsBool {
			get { bool v; return bool.TryParse(Value, out v) ? v : AsDouble != 0; }
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null) return (object)a == null || a is JSONLazyCreator;
			if ((object)a == null) return b is JSONLazyCreator;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class JSONLazyCreator : JSONNode { }

	public class JSONData : JSONNode
	{
		private string m_Data;
		public JSONData(string aData) { m_Data = aData; }
		public override string Value { get { return m_Data; } }
	}

	public class JSONArray : JSONNode
	{
		internal List<JSONNode> m_List = new List<JSONNode>();
		public override JSONNode this[int aIndex] {
			get { return aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : new JSONLazyCreator(); }
		}
		public override int Count { get { return m_List.Count; } }
	}

	public class JSONClass : JSONNode
	{
		internal Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
		public override JSONNode this[string aKey] {
			get { JSONNode n; return m_Dict.TryGetValue(aKey, out n) ? n : new JSONLazyCreator(); }
		}
		public override int Count { get { return m_Dict.Count; } }
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON)) return From(doc.RootElement);
		}

		private static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				JSONClass obj = new JSONClass();
				foreach (JsonProperty p in e.EnumerateObject()) obj.m_Dict[p.Name] = From(p.Value);
				return obj;
			case JsonValueKind.Array:
				JSONArray arr = new JSONArray();
				foreach (JsonElement c in e.EnumerateArray()) arr.m_List.Add(From(c));
				return arr;
			case JsonValueKind.String: return new JSONData(e.GetString());
			case JsonValueKind.Null: return new JSONLazyCreator();
			default: return new JSONData(e.GetRawText());	// number, true, false
			}
		}
	}
}
