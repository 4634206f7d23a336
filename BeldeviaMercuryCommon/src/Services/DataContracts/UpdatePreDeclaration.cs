/*
 * Wraps a single required PreDeclaration as the body of an update message.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class UpdatePreDeclaration
    {
        // @Query
        [DataMember(Order = 1, IsRequired = true)]
        public PreDeclaration PreDeclaration { get; set; }
    }
}
