/*
 * A help video whose Uid, Title and VideoUrl are required and not emitted when default, so none
 * may be empty or null when written; ImageUrl is optional and written even when null.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class WalletHelpVideo
    {
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = false)]
        public Guid Uid { get; set; }
        [DataMember(Order = 2, IsRequired = true, EmitDefaultValue = false)]
        public string Title { get; set; }
        [DataMember(Order = 3, IsRequired = true, EmitDefaultValue = false)]
        public string VideoUrl { get; set; }
        [DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
        public string ImageUrl { get; set; }
    }
}
