// Stand-in for JsonFx's JsonWriter, handing on to System.Text.Json: writes an object by its runtime type
// (dictionaries, lists, strings, numbers, bools, and public fields and properties of classes), with
// non-ASCII text written as is.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json
{
    public static class JsonWriter
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), Options);
        }
    }
}
