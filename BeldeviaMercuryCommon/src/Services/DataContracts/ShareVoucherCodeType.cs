using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// Codes 2 to 5 name the trip step being shared.
    /// </summary>
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum ShareVoucherCodeType
    {
        /// <summary>
        /// Aucun code de validation : le carnet est activé
        /// </summary>
        [EnumMember]
        Validation = 1,

        [EnumMember]
        TravelFrom = 2,

        [EnumMember]
        TravelTo = 3,

        [EnumMember]
        TransitIn = 4,

        [EnumMember]
        TransitOut = 5
    }
}
