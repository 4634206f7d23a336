/*
 * Error codes as a plain enum without data contract attributes, with UnknownError at -1 and
 * specific failures numbered 1 to 18.
 */
namespace Beldevia.Mercury.Common.Services.Errors
{
    public enum ErrorCode
    {
        /// <summary>
        /// Because UnknownError is -1 rather than 0, an ErrorCode that was never set matches no
        /// member.
        /// </summary>
        UnknownError = -1,
        ValidationFailed = 1,
        PermissionDenied = 2,
        UnknownCarnet = 3,
        CarnetAlreadyCommited = 4,
        InvalidCarnetStatusForOperation = 5,
        FailToContactMercury = 6,
        InvalidCode = 7,
        InvalidTransactionForCountry = 8,
        CarnetNotValidated = 9,
        InvalidTransaction = 10,
        InvalidPdf = 11,
        TravelReadonly = 12,
        DestinationCountryNotAllowed = 13,
        AlreadyLocked = 14,
        CarnetReadonly = 15,

        UnknownTravel = 16,
        UnknownPreDeclaration = 17,

        ExpiredCarnet = 18
    }
}
