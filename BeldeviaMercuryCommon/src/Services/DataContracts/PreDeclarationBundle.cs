/*
 * Groups a carnet bundle with one pre-declaration so they are sent together. Both are required,
 * while the transaction code is optional and stays null when absent.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class PreDeclarationBundle
    {
        [DataMember(Order = 1, IsRequired = true)]
        public CarnetBundle Carnet { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public PreDeclaration PreDeclaration { get; set; }

        [DataMember(Order = 3, IsRequired = false)]
        public string TransactionCode { get; set; }
    }
}
