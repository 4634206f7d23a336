/*
 * Returns a token and a URL. Both are required, so a reply missing either fails deserialization.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class ShareVoucherResult
    {
        [DataMember(Order = 2, IsRequired = true)]
        public string Token { get; set; }
        [DataMember(Order = 3, IsRequired = true)]
        public string Url { get; set; }
    }
}
