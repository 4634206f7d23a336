using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// An IT provider of an NGO.
    /// </summary>
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class Directory : Organisation
    {
    }
}
