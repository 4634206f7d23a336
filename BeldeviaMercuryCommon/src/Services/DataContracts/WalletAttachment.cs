/*
 * Describes one file attached to a carnet: a long Id, a type, the file name, its content type and
 * a display name. All five are required, so reading fails if any element is missing.
 */
using System;
using System.Runtime.Serialization;

#pragma warning disable CS0618 // Type or member is obsolete
namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class WalletAttachment
    {
        [DataMember(Order = 1, IsRequired = true)]
        public long Id { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public WalletAttachmentType Type { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public string FileName { get; set; }

        [DataMember(Order = 4, IsRequired = true)]
        public string ContentType { get; set; }

        [DataMember(Order = 5, IsRequired = true)]
        public string DisplayName { get; set; }
    }
}
#pragma warning restore CS0618 // Type or member is obsolete
