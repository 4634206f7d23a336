/*
 * Paging parameters for query requests; both are nullable, so null means the client gave no value.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    public interface IGenericQueryRequest
    {
        [DataMember(Order = 1, IsRequired = false)]
        int? Skip { get; set; }

        [DataMember(Order = 2, IsRequired = false)]
        int? Take { get; set; }
    }
}
