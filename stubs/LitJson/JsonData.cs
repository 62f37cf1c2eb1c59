// Stand-in for LitJson's JsonData, written from the game's calls (not LitJson's code); parses and writes with System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        object value; // string, long, double or bool when a scalar
        OrderedDictionary<string, JsonData> obj;
        List<JsonData> arr;

        public JsonData()
        {
        }

        JsonData(object value)
        {
            this.value = value;
        }

        public static implicit operator JsonData(string v) { return new JsonData(v); }
        public static implicit operator JsonData(int v) { return new JsonData((long)v); }
        public static implicit operator JsonData(long v) { return new JsonData(v); }
        public static implicit operator JsonData(double v) { return new JsonData(v); }
        public static implicit operator JsonData(bool v) { return new JsonData(v); }

        OrderedDictionary<string, JsonData> Obj
        {
            get
            {
                if (obj == null && arr == null && value == null)
                    obj = new OrderedDictionary<string, JsonData>();
                if (obj == null)
                    throw new InvalidOperationException("JsonData is not an object");
                return obj;
            }
        }

        public JsonData this[string key]
        {
            get { return Obj[key]; }
            set { Obj[key] = value; }
        }

        // On an object, the i-th entry in insertion order.
        public JsonData this[int index]
        {
            get { return arr != null ? arr[index] : Obj.GetAt(index).Value; }
            set
            {
                if (arr != null)
                    arr[index] = value;
                else
                    Obj.SetAt(index, value);
            }
        }

        /// <summary>
        /// Scalars and an untouched instance give 0 here, whereas LitJson throws
        /// InvalidOperationException for Count on anything that is not an array or an object.
        /// </summary>
        public int Count
        {
            get { return arr != null ? arr.Count : obj != null ? obj.Count : 0; }
        }

        /// <summary>
        /// Compares the written JSON text, so equal objects or arrays match here; LitJson compares
        /// their collections by reference.
        /// </summary>
        public bool Equals(JsonData other)
        {
            return other != null && ToJson() == other.ToJson();
        }

        /// <summary>
        /// Objects and arrays give their JSON text here; LitJson returns the fixed strings
        /// "JsonData object" and "JsonData array".
        /// </summary>
        public override string ToString()
        {
            return value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : ToJson();
        }

        public string ToJson()
        {
            MemoryStream ms = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms))
                Write(w, this);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void Write(Utf8JsonWriter w, JsonData d)
        {
            if (d == null)
                w.WriteNullValue();
            else if (d.arr != null)
            {
                w.WriteStartArray();
                foreach (JsonData x in d.arr)
                    Write(w, x);
                w.WriteEndArray();
            }
            else if (d.value is string s)
                w.WriteStringValue(s);
            else if (d.value is long l)
                w.WriteNumberValue(l);
            else if (d.value is double f)
                w.WriteNumberValue(f);
            else if (d.value is bool b)
                w.WriteBooleanValue(b);
            else
            {
                w.WriteStartObject();
                if (d.obj != null)
                    foreach (KeyValuePair<string, JsonData> p in d.obj)
                    {
                        w.WritePropertyName(p.Key);
                        Write(w, p.Value);
                    }
                w.WriteEndObject();
            }
        }

        internal static JsonData From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonData o = new JsonData();
                    foreach (JsonProperty p in e.EnumerateObject())
                        o.Obj[p.Name] = From(p.Value);
                    return o;
                case JsonValueKind.Array:
                    JsonData a = new JsonData();
                    a.arr = new List<JsonData>();
                    foreach (JsonElement x in e.EnumerateArray())
                        a.arr.Add(From(x));
                    return a;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    return e.TryGetInt64(out l) ? new JsonData(l) : new JsonData(e.GetDouble());
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return e.GetBoolean();
                default:
                    return null;
            }
        }
    }
}
