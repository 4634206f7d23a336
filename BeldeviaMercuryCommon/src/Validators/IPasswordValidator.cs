/*
 * Declares password hashing and checking against a stored hash, plus a byte-sized enum of
 * verification outcomes: failed, success, or success needing rehash.
 */
namespace Beldevia.Mercury.Common.Validators
{
    public interface IPasswordValidator
    {
        string HashPassword(string password);

        bool VerifyHashedPassword(string hashedPassword, string password);
    }

    public enum PasswordVerificationResult : byte
    {
        Failed = 0,
        Success = 1,
        SuccessRehashNeeded = 2
    }
}
