using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// Values are bit shifts, giving 1, 2 and 4. There is no Flags attribute, so the serializer
    /// only writes single members.
    /// </summary>
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum CustomsTerritoryType
    {
        /// <summary>
        /// Territoire douanier
        /// </summary>
        [EnumMember]
        Mainland = 1 << 0,

        /// <summary>
        /// Territoire d'un pays de l'Union douanière
        /// </summary>
        [EnumMember]
        Union = 1 << 1,

        /// <summary>
        /// Territoire extra-territoire (par ex Pilar en Espagne)
        /// </summary>
        [EnumMember]
        ExtraTerritory = 1 << 2
    }
}
