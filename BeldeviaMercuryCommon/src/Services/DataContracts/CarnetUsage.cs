/*
 * Serializable enum for how a carnet is used: as a passport or with a restricted travel list.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum CarnetUsage
    {
        [EnumMember]
        Passport = 1,

        [EnumMember]
        RestrictedTravelList = 2
    }
}
