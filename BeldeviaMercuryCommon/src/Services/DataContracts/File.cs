using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// A file reference carried by an APK description, a news image or an organisation logo.
    /// </summary>
    [DataContract(Namespace = Consts.Ns)]
    public class File
    {
    }
}
