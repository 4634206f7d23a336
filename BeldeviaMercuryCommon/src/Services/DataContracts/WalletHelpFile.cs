/*
 * A help file with a required Uid and Title; DocumentUrl is optional and written even when null.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class WalletHelpFile
    {
        [DataMember(Order = 1, IsRequired = true)]
        public Guid Uid { get; set; }
        [DataMember(Order = 2, IsRequired = true)]
        public string Title { get; set; }
        [DataMember(Order = 3, IsRequired = false, EmitDefaultValue = true)]
        public string DocumentUrl { get; set; }
    }
}
