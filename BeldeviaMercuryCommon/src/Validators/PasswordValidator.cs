/*
 * Passes password hashing and verification to one shared static hasher, and turns its three-way
 * verification result into a plain bool.
 */
namespace Beldevia.Mercury.Common.Validators
{
    public class PasswordValidator : IPasswordValidator
    {
        private static readonly MivitroPasswordHasher PasswordHasher = new MivitroPasswordHasher(100000);

        public string HashPassword(string password)
        {
            return PasswordHasher.HashPassword(password);
        }

        public bool VerifyHashedPassword(string hashedPassword, string password)
        {
            PasswordVerificationResult result = PasswordHasher.VerifyHashedPassword(hashedPassword, password);

            switch (result)
            {
                case PasswordVerificationResult.Failed:
                    return false;

                // A match that needs rehashing counts as success; the bool result does not carry
                // the rehash signal.
                case PasswordVerificationResult.Success:
                case PasswordVerificationResult.SuccessRehashNeeded:
                    return true;

                // Any other result value is treated as a failure.
                default:
                    return false;
            }
        }
    }
}
