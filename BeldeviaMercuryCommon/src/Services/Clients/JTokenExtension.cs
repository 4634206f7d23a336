using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Beldevia.Mercury.Common.Services.Clients
{

    public static class JTokenExtension
    {

        /// <summary>
        /// Flattens JSON into query parameters. Nested keys are joined with dots and array items
        /// repeat the parent key, e.g. {"a":{"b":[1,2]}} gives a.b=1&amp;a.b=2.
        /// </summary>
        public static void AddTo(this JToken token, GetUrlBuilder builder, string prefix = null)
        {
            switch (token)
            {
                case JArray array:
                    foreach (JToken value in array)
                        value.AddTo(builder, prefix);
                    break;

                case JObject jo:
                    foreach (KeyValuePair<string, JToken> kvp in jo)
                    {
                        string subPrefix = prefix != null ? prefix + "." + kvp.Key : kvp.Key;
                        kvp.Value.AddTo(builder, subPrefix);
                    }
                    break;

                // Leaf values use the path built so far, so a top-level scalar gets a null key.
                // Numbers are written as in the JSON, whatever the host's culture.
                default:
                    builder.Add(prefix, ((JValue)token).ToString(CultureInfo.InvariantCulture));
                    break;
            }
        }

    }

}
