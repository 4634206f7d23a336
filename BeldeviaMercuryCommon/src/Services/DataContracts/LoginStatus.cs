/*
 * Serializable enum of login outcomes: either the phone number still needs validating, or login is
 * complete.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum LoginStatus
    {
        [EnumMember]
        NeedValidatePhone = 1,

        [EnumMember]
        Ok = 2,
    }
}
