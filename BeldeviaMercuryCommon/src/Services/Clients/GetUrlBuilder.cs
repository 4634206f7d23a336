/*
 * Serializes an object to JSON, reads it back as a token tree and flattens that tree into
 * URL-encoded query parameters on a base URL. An instance accumulates the URL: the constructor
 * stores the base, each Add appends one pair, and ToString returns the text. The AddTo extension
 * on JToken walks the tree and calls Add for each leaf.
 */
using System.IO;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Beldevia.Mercury.Common.Services.Clients
{

    public class GetUrlBuilder
    {

        /// <summary>
        /// Converts the given instance to an URI containing the POST data as Query Parameters.
        /// </summary>
        /// <param name="url">The base URL</param>
        /// <param name="data">The instance containing the POST data</param>
        /// <returns>An URI containing the POST data within the Query Part</returns>
        public static string Convert(string url, object data)
        {
            if (data == null)
            {
                // Without data the base URL comes back unchanged, with no '?' appended.
                return url;
            }

            JsonSerializer serializer = new JsonSerializer();
            JToken root;

            using (MemoryStream stream = new MemoryStream())
            {
                // The final true keeps the stream open after this writer is disposed, so it can be
                // rewound and read below.
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8, 4092, true))
                using (JsonWriter jsonWriter = new JsonTextWriter(writer))
                    serializer.Serialize(jsonWriter, data);

                stream.Position = 0;

                // Dates stay as their serialized strings instead of becoming DateTime values, so
                // they reach the query as written.
                using (StreamReader reader = new StreamReader(stream))
                using (JsonReader jsonReader = new JsonTextReader(reader) {DateParseHandling = DateParseHandling.None})
                    root = JToken.ReadFrom(jsonReader);
            }

            GetUrlBuilder builder = new GetUrlBuilder(url);
            root.AddTo(builder);
            return builder.ToString();
        }


        private bool _hasParameters;
        private readonly StringBuilder _builder;

        public GetUrlBuilder(string uri)
        {
            _builder = new StringBuilder();
            _builder.Append(uri);
            _hasParameters = false;
        }

        public void Add(string key, string value)
        {
            // The first pair opens the query with '?' and later ones join with '&', giving for
            // example ?a=1&b=2.
            char prefix = _hasParameters ? '&' : '?';
            _hasParameters = true;
            _builder.Append(prefix);
            _builder.Append(HttpUtility.UrlEncode(key));
            _builder.Append('=');
            _builder.Append(HttpUtility.UrlEncode(value));
        }

        public override string ToString()
        {
            return _builder.ToString();
        }

    }

}
