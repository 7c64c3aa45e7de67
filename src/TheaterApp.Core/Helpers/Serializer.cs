/*
 * Thin wrappers over System.Text.Json. Serializing uses the default options. Both deserialize
 * overloads match property names case-insensitively, so "code" or "CODE" in the JSON fills a Code
 * property.
 */
using System.Text.Json;

namespace TheaterApp.Core.Helpers
{
    public class Serializer
    {
        /// <summary>
        /// No naming policy is set, so the output keeps property names as declared.
        /// </summary>
        public static string ToJson<T>(T obj)
        {
            return JsonSerializer.Serialize(obj);
        }

        public static T ToObject<T>(Stream stream)
        {
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };

            return JsonSerializer.Deserialize<T>(stream, options);
        }

        public static T ToObject<T>(string json)
        {
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };

            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
