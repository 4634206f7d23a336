/*
 * Data contract for an installable package release, serialized in the fixed member order given by
 * Order. Version, VersionCode and File must be present; ReleaseNotes, DisplayName and Url may be
 * absent and are written even when null.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Consts.Ns)]
    public class Apk
    {
        [DataMember(Order = 1, IsRequired = true)]
        public string Version { get; set; } = null!;

        [DataMember(Order = 2, IsRequired = true)]
        public long VersionCode { get; set; }

        [DataMember(Order = 3, IsRequired = false, EmitDefaultValue = true)]
        public string? ReleaseNotes { get; set; }

        [DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
        public string? DisplayName { get; set; }
        
        [DataMember(Order = 5, IsRequired = true)]
        public File File { get; set; } = null!;

        [DataMember(Order = 6, IsRequired = false, EmitDefaultValue = true)]
        public string? Url { get; set; }
    }
}
