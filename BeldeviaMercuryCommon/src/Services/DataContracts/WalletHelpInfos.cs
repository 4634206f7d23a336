/*
 * Gathers all help content in five collections: FAQ categories, FAQ entries, files, links and
 * videos.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class WalletHelpInfos
    {
        /// <summary>
        /// Every collection is required and not emitted when default, so a null collection makes
        /// writing throw, while an empty one is written as an empty element.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = false)]
        public ICollection<WalletHelpFaqCategory> HelpFaqCategories{ get; set; }
        // Faq entries
        [DataMember(Order = 2, IsRequired = true, EmitDefaultValue = false)]
        public ICollection<WalletHelpFaqEntry> HelpFaqEntries { get; set; }
        // Files
        [DataMember(Order = 3, IsRequired = true, EmitDefaultValue = false)]
        public ICollection<WalletHelpFile> HelpFiles { get; set; }
        // Links
        [DataMember(Order = 4, IsRequired = true, EmitDefaultValue = false)]
        public ICollection<WalletHelpLink> HelpLinks { get; set; }
        // Videos
        [DataMember(Order = 5, IsRequired = true, EmitDefaultValue = false)]
        public ICollection<WalletHelpVideo> HelpVideos { get; set; }
    }
}
