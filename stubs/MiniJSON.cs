// Stands in for the MiniJSON helper shipped with the Facebook SDK (Facebook.MiniJSON) and its plain copy (MiniJSON); parsing is done by System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        private static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>Objects become Dictionary&lt;string,object&gt;, arrays List&lt;object&gt;, integers long, other numbers double; bad input gives null.</summary>
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return Convert(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
                    return d;
                case JsonValueKind.Array:
                    List<object> l = new List<object>();
                    foreach (JsonElement i in e.EnumerateArray()) l.Add(Convert(i));
                    return l;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long n;
                    if (e.TryGetInt64(out n)) return n;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static string Serialize(object obj)
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, obj);
            return sb.ToString();
        }

        private static void Write(StringBuilder sb, object o)
        {
            if (o == null) { sb.Append("null"); return; }
            if (o is string || o is char) { sb.Append(JsonSerializer.Serialize(o.ToString(), Plain)); return; }
            if (o is bool) { sb.Append((bool)o ? "true" : "false"); return; }
            if (o is IDictionary)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry en in (IDictionary)o)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, en.Key.ToString());
                    sb.Append(':');
                    Write(sb, en.Value);
                }
                sb.Append('}');
                return;
            }
            if (o is IEnumerable)
            {
                sb.Append('[');
                bool first = true;
                foreach (object i in (IEnumerable)o)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, i);
                }
                sb.Append(']');
                return;
            }
            if (o is System.IConvertible && !(o is System.Enum))
            {
                sb.Append(System.Convert.ToString(o, CultureInfo.InvariantCulture));
                return;
            }
            Write(sb, o.ToString());
        }
    }
}

namespace MiniJSON
{
    /// <summary>
    /// Only Deserialize is given here, and it is handed on to the Facebook copy; the public
    /// MiniJSON.Json also has Serialize.
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return Facebook.MiniJSON.Json.Deserialize(json);
        }
    }
}
