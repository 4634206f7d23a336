/*
 * Serializable enum telling whether a contact is an individual or a company.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum ContactType
    {
        [EnumMember]
        Individual = 1,

        [EnumMember]
        Company = 2,
    }
}
