/*
 * An FAQ category with a Uid and a Title. Both are required with EmitDefaultValue false, so an
 * empty Guid or a null title makes writing throw.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class WalletHelpFaqCategory
    {
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = false)]
        public Guid Uid { get; set; }
        [DataMember(Order = 2, IsRequired = true, EmitDefaultValue = false)]
        public string Title { get; set; }
    }
}
