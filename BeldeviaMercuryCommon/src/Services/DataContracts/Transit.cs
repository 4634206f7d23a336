/*
 * One transit leg of a travel: where it passes (the newer Via, with the obsolete ViaCountry string
 * alongside it), how, and two index bytes. Only ViaLocation and Transport are required.
 */
using System;
using System.Runtime.Serialization;

#pragma warning disable CS0618 // Type or member is obsolete
namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class Transit
    {
        /// <summary>
        /// Country where the transit is done
        /// </summary>
        [DataMember(Order = 1, IsRequired = false, EmitDefaultValue = true)]
        [Obsolete("Via")]
        public string ViaCountry { get; set; }

        /// <summary>
        /// City/location, etc; only for remark
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        public string ViaLocation { get; set; }

        /// <summary>
        /// A non-nullable enum, so it always holds a value and cannot be left unset on the wire.
        /// </summary>
        [DataMember(Order = 3, IsRequired = true)]
        public MeanOfTransport Transport { get; set; }

        /// <summary>
        /// Bytes default to 0, and 0 is written when unset.
        /// </summary>
        [DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
        public byte InIndex { get; set; }

        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public byte OutIndex { get; set; }

        [DataMember(Order = 6, IsRequired = false, EmitDefaultValue = true)]
        public CountryCustomsTerritory Via { get; set; }

        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = true)]
        public bool ReadOnly { get; set; }
    }
}
#pragma warning restore CS0618 // Type or member is obsolete
