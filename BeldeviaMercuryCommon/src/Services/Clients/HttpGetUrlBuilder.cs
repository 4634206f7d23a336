/*
 * Builds a GET URL whose query string carries an object's data. Convert serializes the object with
 * Json.NET and rereads it as a token tree. Add then walks that tree: object keys are joined with
 * dots, the key is repeated for each array item, and each scalar is appended as an encoded
 * key=value pair. The base URI is copied as given, and the first pair always opens with '?'.
 * Example: {A:1, B:{C:"x y"}, D:[1,2]} yields url?A=1&B.C=x+y&D=1&D=2.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Beldevia.Mercury.Common.Services.Clients
{
    public class HttpGetUrlBuilder
    {
        /// <summary>
        /// False until the first pair is written; it picks '?' for that pair and '&amp;' for every
        /// later one.
        /// </summary>
        private bool _hasParameters;
        private readonly StringBuilder _builder;

        public HttpGetUrlBuilder(string uri)
        {
            _builder = new StringBuilder();
            _builder.Append(uri);
            _hasParameters = false;
        }

        /// <summary>
        /// Both key and value are URL-encoded, with spaces becoming '+'.
        /// </summary>
        public void Add(string key, string value)
        {
            var separator = _hasParameters ? '&' : '?';
            _hasParameters = true;
            _builder.Append(separator);
            _builder.Append(HttpUtility.UrlEncode(key));
            _builder.Append('=');
            _builder.Append(HttpUtility.UrlEncode(value));
        }

        /// <summary>
        /// Arrays add no key part, so nested arrays also reuse the parent's key.
        /// </summary>
        public void Add(JToken token, string prefix = null)
        {
            switch (token)
            {
                case JArray jArray:
                    foreach (var jToken in jArray)
                    {
                        Add(jToken, prefix);
                    }
                    break;
                case JObject jObject:
                    foreach (var keyValuePair in jObject)
                    {
                        var key = prefix != null ? prefix + "." + keyValuePair.Key : keyValuePair.Key;
                        Add(keyValuePair.Value, key);
                    }
                    break;

                // A scalar at root level reaches here with a null prefix, producing an encoded
                // empty key. Numbers are written as in the JSON, whatever the host's culture.
                default:
                    Add(prefix, ((JValue)token).ToString(CultureInfo.InvariantCulture));
                    break;
            }

        }

        public static string Convert(string url, object data)
        {
            var serializer = new JsonSerializer();
            JToken token;
            using (var ms = new MemoryStream())
            {
                // leaveOpen keeps the stream usable after the writers are disposed. Disposing them
                // in this order flushes the JSON into the stream before it is rewound.
                using (var sw = new StreamWriter(ms, Encoding.UTF8, 4092, true))
                {
                    using (var writer = new JsonTextWriter(sw))
                    {
                        serializer.Serialize(writer, data);
                    }
                }

                // Rewinds so the reader starts at the first byte written.
                ms.Position = 0;

                using (var sr = new StreamReader(ms))
                {
                    // Dates stay the text the serializer wrote, ISO form, fractions and zone.
                    using (var reader = new JsonTextReader(sr) {DateParseHandling = DateParseHandling.None})
                    {
                        token = JToken.ReadFrom(reader);
                    }
                }
            }

            var builder = new HttpGetUrlBuilder(url);
            builder.Add(token);

            return builder.ToString();
        }

        public override string ToString()
        {
            return _builder.ToString();
        }
    }
}
