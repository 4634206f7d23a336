using Beldevia.Mercury.Common.Services.Errors;

namespace Beldevia.Mercury.Wallet
{
    /// <summary>
    /// Error texts sent to the page when there is no server fault to show.
    /// </summary>
    internal static class ErrorMessages
    {
        public const string FailToContactMercury = nameof(ErrorCode.FailToContactMercury);
    }
}
