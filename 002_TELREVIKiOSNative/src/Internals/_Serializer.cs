/*
 * Converts values to and from the JSON exchanged with native code. Wrappers travel as
 * uuid-and-class stubs, dictionaries as objects, other enumerables as arrays, and the rest through
 * System.Text.Json. _Deserialize turns stubs back into wrappers through _ObjectCache, which keeps
 * one wrapper per uuid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>JSON between the wrappers and native code; a wrapped object travels as {"@uuid":…,"@class":…}.</summary>
	static class _Serializer
	{
		public static string _Serialize (object value)
		{
			// A top-level null returns a null string. Only nested nulls are written as JSON null.
			if (value == null)
				return null;
			var stream = new MemoryStream ();
			// Disposing the writer flushes it before the stream is read.
			using (var w = new Utf8JsonWriter (stream))
				_Write (w, value);
			return Encoding.UTF8.GetString (stream.ToArray ());
		}

		static void _Write (Utf8JsonWriter w, object value)
		{
			var obj = value as _IosBaseClass;
			var dict = value as IDictionary;
			if (value == null) {
				w.WriteNullValue ();
			} else if (obj != null) {
				w.WriteStartObject ();
				w.WriteString ("@uuid", obj.Uuid);
				w.WriteString ("@class", obj.GetType ().Name);
				w.WriteEndObject ();
			} else if (dict != null) {
				w.WriteStartObject ();
				foreach (DictionaryEntry e in dict) {
					// Keys are written with ToString, so non-string keys become their text form.
					w.WritePropertyName (e.Key.ToString ());
					_Write (w, e.Value);
				}
				w.WriteEndObject ();
			} else if (value is IEnumerable && !(value is string)) {
				w.WriteStartArray ();
				foreach (var item in (IEnumerable)value)
					_Write (w, item);
				w.WriteEndArray ();
			} else {
				JsonSerializer.Serialize (w, value, value.GetType ());
			}
		}

		/// <summary>Decodes a JSON string; a value that is not a string is already decoded and comes back as it is.</summary>
		public static object _Deserialize (object value)
		{
			var json = value as string;
			if (json == null || json.Length == 0)
				return json == null ? value : null;
			using (var doc = JsonDocument.Parse (json))
				return _Read (doc.RootElement);
		}

		static object _Read (JsonElement e)
		{
			JsonElement uuid, cls;
			long n;
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				if (e.TryGetProperty ("@uuid", out uuid)) {
					// The class is matched by simple name among the assembly's types, first match
					// winning. A missing or unknown class falls back to NSObject.
					var type = e.TryGetProperty ("@class", out cls) ? typeof(_IosBaseClass).Assembly.GetTypes ().FirstOrDefault (t => t.Name == cls.GetString ()) : null;
					return _ObjectCache._Create (type ?? typeof(Foundation.NSObject), uuid.GetString ());
				}
				var dict = new Dictionary<object, object> ();
				foreach (var p in e.EnumerateObject ())
					dict [p.Name] = _Read (p.Value);
				return dict;
			case JsonValueKind.Array:
				return e.EnumerateArray ().Select (_Read).ToArray ();
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.Number:
				if (e.TryGetInt64 (out n))
					return n == (int)n ? (object)(int)n : n;
				return e.GetDouble ();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			}
			return null;
		}
	}
}
