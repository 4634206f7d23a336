/*
 * Declares a contract that pairs each code generator with a checker. One code carries a
 * transaction type, an index, a cancelation flag and bytes, and a validation code carries bytes
 * only.
 */
namespace Beldevia.Mercury.Common.Validators
{
    using Beldevia.Mercury.Common.Models;

    public interface IEataCodeGenerator
    {
        string GenerateCode(TransactionType type, byte index, bool cancelation, byte[] data);

        bool IsValidCode(string code, out TransactionType type, out byte index, out bool cancelation, out byte[] data);

        string GenerateValidationCode(byte[] data);

        bool IsValidValidationCode(string code, out byte[] data);
    }
}
