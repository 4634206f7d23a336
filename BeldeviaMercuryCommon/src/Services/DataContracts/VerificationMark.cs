using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// One verification mark tied to a slot of the carnet.
    /// </summary>
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class VerificationMark
    {
        /// <summary>
        /// Position in Carnet.VerificationMarkValidated[]
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public int Position { get; set; }

        /// <summary>
        /// Verification mark, 4si digit
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        // Should be 4 length only (0000 -> 9999)
        public string Mark { get; set; }
    }
}
