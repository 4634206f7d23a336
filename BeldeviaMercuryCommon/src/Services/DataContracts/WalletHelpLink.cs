/*
 * A help link with a Uid, a Title and a Url, all required and not emitted when default, so
 * Guid.Empty or a null string makes writing throw.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class WalletHelpLink
    {
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = false)]
        public Guid Uid { get; set; }
        [DataMember(Order = 2, IsRequired = true, EmitDefaultValue = false)]
        public string Title { get; set; }
        [DataMember(Order = 3, IsRequired = true, EmitDefaultValue = false)]
        public string Url { get; set; }
    }
}
