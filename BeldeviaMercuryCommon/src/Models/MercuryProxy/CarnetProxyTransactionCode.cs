/*
 * Stores the code state for one carnet, transaction type and index. Id is derived from those three
 * values and its setter ignores input, so two records with the same three values share an Id.
 */
using System;
using Newtonsoft.Json;

namespace Beldevia.Mercury.Common.Models.MercuryProxy
{
    public class CarnetProxyTransactionCode
    {
        /// <summary>
        /// The type is written as its numeric value: carnet 123, a type valued 1 and index 2 give
        /// "123-1-2".
        /// </summary>
        public static string GenerateId( long carnetId, TransactionType type, byte index ) => String.Format( "{0}-{1:D}-{2}", carnetId, type, index );

        [JsonProperty( PropertyName = "id" )]
        public string Id
        {
            get { return GenerateId( CarnetId, Type, Index ); }
            set { /* NOOP */ }
        }

        public long CarnetId { get; set; }

        public TransactionType Type { get; set; }

        public byte Index { get; set; }

        public bool Used { get; set; }

        public string Salt { get; set; }

        public string DerivedKey { get; set; }

        public byte Version { get; set; }

        public string CancelationHashCode { get; set; }

        /// <summary>
        /// Le champ extra peut contenir des informations supplémentaires que le demandeur peut
        /// associer au code
        /// </summary>
        public string ExtraInformations { get; set; }
    }
}
