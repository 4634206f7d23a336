/*
 * A login reply: the required Status, plus a Contact that may be absent.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Consts.Ns)]
    public class LoginResult
    {
        [DataMember(Order = 1, IsRequired = true)]
        public LoginStatus Status { get; set; }

        [DataMember(Order = 2, IsRequired = false)]
        public Contact Contact { get; set; }
    }
}
