// Stand-in for Stan's Assets' ANMiniJSON: objects (dictionaries, lists, strings, numbers) written as
// JSON text through System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace ANMiniJSON {
    public static class Json {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Serialize(object obj) {
            return JsonSerializer.Serialize(obj, Options);
        }
    }
}
