/*
 * Data contract for a file sent with a message: its type, stored file name, display name and raw
 * bytes. All four are required and serialized in the listed order.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Consts.Ns)]
    public class Attachment
    {
        [DataMember(Order = 1, IsRequired = true)]
        public AttachmentType Type { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public String FileName { get; set; } = null!;

        [DataMember(Order = 3, IsRequired = true)]
        public String DisplayName { get; set; } = null!;

        [DataMember(Order = 4, IsRequired = true)]
        public Byte[] FileData { get; set; } = null!;
    }
}
