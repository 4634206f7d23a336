/*
 * Checks that a certificate's common name has the expected shape, suits the current environment
 * and names an allowed organisation type, and returns the country code it carries. Each public
 * IsValid method passes a type predicate to Check. Check parses the name with the regex, applies
 * the environment's prefix and suffix rule, and then applies the predicate.
 */
using System;
using System.Text.RegularExpressions;
using Beldevia.Mercury.Common.Services;
using static Beldevia.Mercury.Common.CommonExtensions;

namespace Beldevia.Mercury.Common.DigitalSignatures
{
    public class CertificateValidator : ICertificateValidator
    {
        /// <summary>
        /// The groups are an optional prefix before the type, the type, a two-letter country, and
        /// an optional suffix after "atacarnet". For example,
        /// "preprod-io-de.atacarnet.registry.example" gives prefix "preprod", type "io", country
        /// "de" and no suffix. Matching ignores case.
        /// </summary>
        static readonly Regex Regex = new Regex( "^(?:([a-z]+)-)?([a-z]+)-([a-z]{2})\\.atacarnet(?:-([a-z]+))?\\.registry\\.example$",
                                                 RegexOptions.IgnoreCase | RegexOptions.Compiled );

        readonly IEnvironmentLoader _environmentLoader;

        class Parts
        {
            public string Prefix { get; set; }
            public string Type { get; set; }
            public string Country { get; set; }
            public string Suffix { get; set; }
        }        

        public CertificateValidator( IEnvironmentLoader environmentLoader )
        {
            _environmentLoader = environmentLoader;
        }

        static bool ExtractParts( string text, out Parts parts )
        {   
            parts = null;
            var m = Regex.Match( text );
            if( !m.Success )
                return false;

            parts = new Parts
                            {
                                Prefix = m.Groups[1].Value,
                                Type = m.Groups[2].Value,
                                Country = m.Groups[3].Value,
                                Suffix = m.Groups[4].Value,
                            };
            return true;
        }

        bool IsValidPrefixSuffix( string prefix, string suffix )
        {
            // Dev accepts any name. Test needs the "-test" suffix and no prefix. PreProd accepts
            // "preprod" as either the prefix or the suffix, but not both. Prod needs neither.
            switch( _environmentLoader.Current ) {
                case Services.Environment.Dev:
                    return true;
                case Services.Environment.Test:
                    return string.IsNullOrEmpty( prefix ) && Eq( "test", suffix );
                case Services.Environment.PreProd:
                    return Eq( "preprod", prefix ) && string.IsNullOrEmpty( suffix ) ||
                           string.IsNullOrEmpty( prefix ) && Eq( "preprod", suffix );
                case Services.Environment.Prod:
                    return string.IsNullOrEmpty( prefix ) && string.IsNullOrEmpty( suffix );
            }

            // Reached only for an environment value outside the four handled cases.
            throw new ArgumentOutOfRangeException( nameof( prefix ), prefix );
        }

        bool Check( ICertificate certificate, Func<string, bool> check, out string country )
        {
            country = null;
            if( !ExtractParts( certificate.CommonName, out var parts ) )
                return false;

            if( !IsValidPrefixSuffix( parts.Prefix, parts.Suffix ) )
                return false;

            if( !check( parts.Type ) )
                return false;

            // The country is returned as written in the certificate, without case normalisation.
            country = parts.Country;

            return true;
        }

        static bool IsValidNgo( string type )
            => Eq( "nics", type ) || Eq( "ngo", type ) || Eq( "nga", type );

        static bool IsValidIo( string type )
            => Eq( "io", type ) || Eq( "ia", type );

        static bool IsValidCustoms( string type )
            => Eq( "customs", type );

        public bool IsValidNgo( ICertificate certificate, out string country )
            => Check( certificate, IsValidNgo, out country );

        public bool IsValidIo( ICertificate certificate, out string country )
            => Check( certificate, IsValidIo, out country );

        public bool IsValidCustoms( ICertificate certificate, out string country )
            => Check( certificate, IsValidCustoms, out country );
    }
}
