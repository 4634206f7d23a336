/*
 * Computes a short keyed confirmation code for a carnet transaction. The first Compute turns the
 * transaction fields into canonical CRLF-terminated text. The second Compute runs HMAC-SHA256 over
 * that text's UTF-8 bytes with the master key. Reduce then folds the 32-byte result to 8 bytes.
 * The exact hashed text is also handed back through the out parameter.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Common.Crypto
{
    public class ConfirmationCodeComputer : IConfirmationCodeComputer
    {
        public byte[] Compute(
             byte[] masterKey,
             long carnetId,
             TransactionType type,
             byte index,
             DateTime date,
             string declaredGoods,
             string definitiveImportationGoods,
             out string text )
        {
            // Unspecified times are taken as already UTC and are not shifted, while local times
            // are converted. Milliseconds are then cut, so the fraction written by the 'O' format
            // is always zero.
            switch( date.Kind ) {
                case DateTimeKind.Unspecified:
                    date = new DateTime( date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond,
                                         DateTimeKind.Utc );
                    break;
                case DateTimeKind.Local:
                    date = date.ToUniversalTime();
                    break;
            }
            date = new DateTime( date.Year, date.Month, date.Day,
                                 date.Hour, date.Minute, date.Second, 0,
                                 date.Kind );

            var sb = new StringBuilder();
            sb.Append( carnetId );
            sb.Append( "\r\n" );
            // The 'D' format writes the enum's numeric value, not its name, so renumbering
            // TransactionType members would change every code.
            sb.AppendFormat("{0:D}", type );
            sb.Append( "\r\n" );
            sb.Append( index );
            sb.Append( "\r\n" );
            sb.AppendFormat( "{0:O}", date );
            sb.Append( "\r\n" );
            sb.Append( declaredGoods );
            sb.Append( "\r\n" );
            sb.Append( definitiveImportationGoods );
            sb.Append( "\r\n" );

            text = sb.ToString();

            return Compute( masterKey, text );
        }

        public byte[] Compute( byte[] masterKey, string text )
        {
            var data = Encoding.UTF8.GetBytes( text );

            using( var hmac = new HMACSHA256( masterKey ) ) {
                var hash = hmac.ComputeHash( data );
                hash = Reduce( hash, 4 );
                return hash;
            }
        }

        public byte[] Reduce( byte[] data, byte fact )
        {
            // Splits data into fact equal chunks and XORs them together. For a 32-byte HMAC with
            // fact 4 the chunks are 8 bytes, so ret[i] = data[i] ^ data[8+i] ^ data[16+i] ^
            // data[24+i]. Any bytes beyond fact * chunkSize are ignored.
            int chunkSize = data.Length / fact;
            var ret = new byte[chunkSize];

            for( var j = 0; j < fact; ++j )
                for( var i = 0; i < chunkSize; ++i ) {
                    var offset = j * chunkSize + i;

                    if( j == 0 )
                        ret[i] = data[offset];
                    else
                        ret[i] ^= data[offset];
                }

            return ret;
        }
    }
}
