// Stand-in for JsonFx's JsonReader, handing on to System.Text.Json. Untyped reads give JSON objects as
// Dictionary<string,object>, arrays as object[], whole numbers as int (long if too large), other numbers
// as double, strings, bools and null. Typed reads fill public fields and properties; null or empty input
// gives default(T).
using System.Collections.Generic;
using System.Text.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static object Deserialize(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;
            using (JsonDocument doc = JsonDocument.Parse(value))
                return ToObject(doc.RootElement);
        }

        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrEmpty(value)) return default(T);
            return JsonSerializer.Deserialize<T>(value, Options);
        }

        static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dict[p.Name] = ToObject(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        list.Add(ToObject(item));
                    return list.ToArray();
                case JsonValueKind.Number:
                    if (e.TryGetInt32(out int i)) return i;
                    if (e.TryGetInt64(out long l)) return l;
                    return e.GetDouble();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
