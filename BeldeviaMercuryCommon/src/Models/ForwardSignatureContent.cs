using System;

namespace Beldevia.Mercury.Common.Models
{
    /// <summary>
    /// Data bound into a forward signature for a carnet.
    /// </summary>
    public class ForwardSignatureContent
    {
        public string UserUniqueId { get; set; }

        public DateTime Time { get; set; }

        public string CarnetNumber { get; set; }

        /// <summary>
        /// Sensitive value; avoid logging instances of this type.
        /// </summary>
        public string PinCode { get; set; }

        /// <summary>
        /// Source country which create the signature with the content of carnet (with action take signature)
        /// </summary>
        public string SourceCountry { get; set; }

        /// <summary>
        /// Destination country of the forward/travel
        /// </summary>
        public string DestinationCountry { get; set; }
    }
}
