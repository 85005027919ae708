// Stand-in of System.Json (the Xamarin/Silverlight JSON DOM): JsonValue, JsonObject, JsonArray and JsonPrimitive
// over Newtonsoft.Json — Load/Parse, indexers, ToString (JSON text) and the implicit conversions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Json
{
    public enum JsonType { String, Number, Object, Array, Boolean }

    public abstract class JsonValue
    {
        public static JsonValue Load(Stream stream) => Load(new StreamReader(stream));

        public static JsonValue Load(TextReader reader)
        {
            using (var r = new JsonTextReader(reader) { DateParseHandling = DateParseHandling.None })
                return From(JToken.Load(r));
        }

        public static JsonValue Parse(string jsonString) => Load(new StringReader(jsonString));

        internal static JsonValue From(JToken t)
        {
            switch (t)
            {
                case null: return null;
                case JObject o: return new JsonObject(o.Properties().Select(p => new KeyValuePair<string, JsonValue>(p.Name, From(p.Value))));
                case JArray a: return new JsonArray(a.Select(From));
                case JValue v when v.Type == JTokenType.Null || v.Type == JTokenType.Undefined: return null;
                case JValue v: return new JsonPrimitive(v.Value);
                default: return new JsonPrimitive(t.ToString());
            }
        }

        public abstract JsonType JsonType { get; }
        public virtual int Count => throw new InvalidOperationException();
        public virtual JsonValue this[int index] { get => throw new InvalidOperationException(); set => throw new InvalidOperationException(); }
        public virtual JsonValue this[string key] { get => throw new InvalidOperationException(); set => throw new InvalidOperationException(); }
        public virtual bool ContainsKey(string key) => throw new InvalidOperationException();

        internal abstract JToken ToToken();
        public override string ToString() => ToToken().ToString(Formatting.None);
        public virtual void Save(Stream stream) { var w = new StreamWriter(stream); w.Write(ToString()); w.Flush(); }

        static object Raw(JsonValue v) => v is JsonPrimitive p ? p.Value : throw new InvalidCastException("Not a JSON primitive: " + v?.JsonType);

        public static implicit operator string(JsonValue v) => v == null ? null : Convert.ToString(Raw(v), CultureInfo.InvariantCulture);
        public static implicit operator int(JsonValue v) => Convert.ToInt32(Raw(v), CultureInfo.InvariantCulture);
        public static implicit operator long(JsonValue v) => Convert.ToInt64(Raw(v), CultureInfo.InvariantCulture);
        public static implicit operator double(JsonValue v) => Convert.ToDouble(Raw(v), CultureInfo.InvariantCulture);
        public static implicit operator float(JsonValue v) => Convert.ToSingle(Raw(v), CultureInfo.InvariantCulture);
        public static implicit operator decimal(JsonValue v) => Convert.ToDecimal(Raw(v), CultureInfo.InvariantCulture);
        public static implicit operator bool(JsonValue v) => Convert.ToBoolean(Raw(v), CultureInfo.InvariantCulture);

        public static implicit operator JsonValue(string v) => v == null ? null : new JsonPrimitive(v);
        public static implicit operator JsonValue(int v) => new JsonPrimitive(v);
        public static implicit operator JsonValue(long v) => new JsonPrimitive(v);
        public static implicit operator JsonValue(double v) => new JsonPrimitive(v);
        public static implicit operator JsonValue(bool v) => new JsonPrimitive(v);
    }

    public class JsonPrimitive : JsonValue
    {
        /// <summary>
        /// Takes any object, where System.Json offers only typed constructors; a value that
        /// Newtonsoft's JValue can't hold fails later, when ToToken builds the JSON text.
        /// </summary>
        public JsonPrimitive(object value) { Value = value; }
        public object Value { get; }

        /// <summary>
        /// A char, DateTimeOffset, TimeSpan or Uri value counts as Number here, and so does a null
        /// value, where System.Json reports String for these.
        /// </summary>
        public override JsonType JsonType =>
            Value is string || Value is DateTime || Value is Guid ? JsonType.String : Value is bool ? JsonType.Boolean : JsonType.Number;

        internal override JToken ToToken() => new JValue(Value);
    }

    public class JsonObject : JsonValue, IEnumerable<KeyValuePair<string, JsonValue>>
    {
        readonly Dictionary<string, JsonValue> map = new Dictionary<string, JsonValue>();

        public JsonObject(params KeyValuePair<string, JsonValue>[] items) : this((IEnumerable<KeyValuePair<string, JsonValue>>)items) { }
        public JsonObject(IEnumerable<KeyValuePair<string, JsonValue>> items) { foreach (var kv in items) map[kv.Key] = kv.Value; }

        public override JsonType JsonType => JsonType.Object;
        public override int Count => map.Count;
        public override JsonValue this[string key] { get => map[key]; set => map[key] = value; }
        public override bool ContainsKey(string key) => map.ContainsKey(key);
        public ICollection<string> Keys => map.Keys;
        public ICollection<JsonValue> Values => map.Values;
        public void Add(string key, JsonValue value) => map.Add(key, value);
        public bool Remove(string key) => map.Remove(key);
        public bool TryGetValue(string key, out JsonValue value) => map.TryGetValue(key, out value);

        internal override JToken ToToken() => new JObject(map.Select(kv => new JProperty(kv.Key, kv.Value?.ToToken())));
        public IEnumerator<KeyValuePair<string, JsonValue>> GetEnumerator() => map.GetEnumerator();
        Collections.IEnumerator Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class JsonArray : JsonValue, IEnumerable<JsonValue>
    {
        readonly List<JsonValue> list;

        public JsonArray(params JsonValue[] items) : this((IEnumerable<JsonValue>)items) { }
        public JsonArray(IEnumerable<JsonValue> items) { list = items.ToList(); }

        public override JsonType JsonType => JsonType.Array;
        public override int Count => list.Count;
        public override JsonValue this[int index] { get => list[index]; set => list[index] = value; }
        public void Add(JsonValue item) => list.Add(item);

        internal override JToken ToToken() => new JArray(list.Select(v => v?.ToToken()));
        public IEnumerator<JsonValue> GetEnumerator() => list.GetEnumerator();
        Collections.IEnumerator Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
