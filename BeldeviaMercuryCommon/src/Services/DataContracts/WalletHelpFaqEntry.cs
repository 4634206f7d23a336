/*
 * An FAQ entry with a title, a description and the Uid of its parent category. All four are
 * required and not emitted when default, so any Guid.Empty or null member makes writing throw.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class WalletHelpFaqEntry
    {
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = false)]
        public Guid Uid { get; set; }
        [DataMember(Order = 2, IsRequired = true, EmitDefaultValue = false)]
        public string Title { get; set; }
        [DataMember(Order = 3, IsRequired = true, EmitDefaultValue = false)]
        public string Description { get; set; }
        [DataMember(Order = 4, IsRequired = true, EmitDefaultValue = false)]
        public Guid ParentCategoryUid { get; set; }
    }
}
