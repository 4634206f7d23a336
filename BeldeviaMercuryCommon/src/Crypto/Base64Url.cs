/*
 * Converts between standard Base64 and its URL-safe form. FromBase64 turns '+' into '-' and '/'
 * into '_' and drops '=' padding. ToBase64 reverses those swaps and restores padding from the
 * input length. Encode and Decode wrap these steps around Convert's Base64 methods for byte
 * arrays.
 */
using System;
using System.Text;

namespace Beldevia.Mercury.Common.Crypto
{
    public static class Base64Url
    {
        public static string Encode( byte[] arg )
        {
            if( arg == null )
                throw new ArgumentNullException( nameof( arg ) );
            return FromBase64( Convert.ToBase64String( arg ) );
        }

        public static string FromBase64( string base64 )
        {
            if( base64 == null )
                throw new ArgumentNullException( nameof( base64 ) );

            // The output is never longer than the input, because each character maps to at most
            // one character. The maximum capacity is held at 1 or more so that an empty input
            // still gets a valid builder.
            var sb = new StringBuilder( base64.Length, Math.Max( base64.Length, 1 ) );

            foreach( var c in base64 ) {
                switch( c ) {
                    case '=':
                        break;
                    case '/':
                        sb.Append( '_' );
                        break;
                    case '+':
                        sb.Append( '-' );
                        break;
                    default:
                        sb.Append( c );
                        break;
                }
            }

            return sb.ToString();
        }

        public static string ToBase64( string base64Url )
        {
            if( base64Url == null )
                throw new ArgumentNullException( nameof( base64Url ) );

            var sb = new StringBuilder( base64Url.Length + 2, base64Url.Length + 2 );

            foreach( var c in base64Url ) {
                switch( c ) {
                    case '-':
                        sb.Append( '+' );
                        break;
                    case '_':
                        sb.Append( '/' );
                        break;
                    default:
                        sb.Append( c );
                        break;
                }
            }

            // Pads the Base64 text to a multiple of four: a 6-character input gets (4 - 2) % 4 = 2
            // '=' signs, and an 8-character input gets none.
            var padding = (4 - base64Url.Length % 4) % 4;
            for( var i = 0; i < padding; ++i )
                sb.Append( '=' );

            return sb.ToString();
        }

        public static byte[] Decode( string arg )
        {
            return Convert.FromBase64String( ToBase64( arg ) );
        }
    }
}
