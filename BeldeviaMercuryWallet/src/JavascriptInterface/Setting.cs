/*
 * A plain settings record in which every value is a public auto-property with no checks or
 * defaults of its own, so strings start as null, ProfileType as 0 and both switches as false until
 * set.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    /// <summary>
    /// The settings page: profile fields, push and auto-login switches, and the PIN and password
    /// changes.
    /// </summary>
    public class Setting
    {
        public int ProfileType { get; set; }
        public string CompanyName { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Street1 { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Website { get; set; }
        public string Email { get; set; }
        public bool PushNotification { get; set; }
        public bool AutoLogin { get; set; }
        /// <summary>
        /// The PIN and the password each come as an old and new pair, and nothing here compares,
        /// checks or clears them.
        /// </summary>
        public string OldPinCode { get; set; }
        public string NewPinCode { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
