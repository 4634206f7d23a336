/*
 * Carries a required Travel together with a required array of carnet tokens for an update.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class UpdateTravel
    {
        // @Query
        [DataMember(Order = 1, IsRequired = true)]
        public Travel Travel { get; set; }

        // @Query
        [DataMember(Order = 2, IsRequired = true)]
        public CarnetToken[] Tokens { get; set; }
    }
}
