// Stand-in for Android.Net.Uri of Mono.Android: parses a URI reference as Android does (scheme,
// authority as written, decoded path segments with empty ones dropped); ToString gives the original text.
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public sealed class Uri
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
            var rest = text.Split('#')[0];
            var colon = rest.IndexOf(':');
            var stop = rest.IndexOfAny(new[] { '/', '?' });
            var hasScheme = colon > 0 && (stop < 0 || colon < stop);
            if (hasScheme)
            {
                rest = rest.Substring(colon + 1);
            }

            rest = rest.Split('?')[0];
            if (rest.StartsWith("//"))
            {
                var slash = rest.IndexOf('/', 2);
                EncodedAuthority = slash < 0 ? rest.Substring(2) : rest.Substring(2, slash - 2);
                rest = slash < 0 ? string.Empty : rest.Substring(slash);
            }
            else if (hasScheme && !rest.StartsWith("/"))
            {
                rest = string.Empty; // opaque, e.g. mailto:someone@example.org: no path
            }

            PathSegments = rest.Split('/').Where(s => s.Length > 0).Select(System.Uri.UnescapeDataString).ToList();
        }

        public string EncodedAuthority { get; }

        public IList<string> PathSegments { get; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _text;
    }
}
