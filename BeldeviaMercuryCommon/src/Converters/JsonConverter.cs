/*
 * Wraps Json.NET behind IJsonConverter. SerializeNormal uses the default settings,
 * SerializeSmallest writes compact output, and Deserialize parses into the requested type.
 */
using Newtonsoft.Json;
using System;

namespace Beldevia.Mercury.Common.Converters
{
    public interface IJsonConverter
    {
        string SerializeNormal(Object value);
        string SerializeSmallest(Object value);
        T Deserialize<T>(string value);
    }

    public class JsonConverter : IJsonConverter
    {
        public string SerializeNormal(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// Built once and reused by every SerializeSmallest call. Null members are left out, and so
        /// are members equal to their type default, such as 0 or false.
        /// </summary>
        private static readonly JsonSerializerSettings SmallestSettings = new JsonSerializerSettings()
        {
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore,
        };
        public string SerializeSmallest(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None, SmallestSettings);
        }

        public T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
