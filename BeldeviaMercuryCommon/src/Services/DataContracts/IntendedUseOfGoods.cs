/*
 * Serializable enum of what carnet goods are for.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum IntendedUseOfGoods
    {
        /// <summary>
        /// ProfessionalEquipment, Samples and Fairs take bits 1, 2 and 4, while Other is 0, the
        /// default for an unset field.
        /// </summary>
        [EnumMember]
        ProfessionalEquipment = 1,

        [EnumMember]
        Samples = 1 << 1,

        [EnumMember]
        Fairs = 1 << 2,

        [EnumMember]
        Other = 0
    }
}
