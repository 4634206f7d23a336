// ReSharper disable InconsistentNaming

namespace Beldevia.Mercury.Common.Validators
{
    //http://www-old.iso.org/iso/fr/home/standards/check-digits.htm
    public interface ICarnetNumberValidator
    {
        bool IsValid(string number);

        string Clean(string number);

        /// <summary>
        /// Takes number by ref, so a call can replace the caller's string while also returning a
        /// bool.
        /// </summary>
        bool ValidateAndClean(ref string number);

        /// <summary>
        /// Returns a bool and gives two outputs, a nullable long carnetId and a string
        /// carnetNumber.
        /// </summary>
        bool Parse(string input, out long? carnetId, out string carnetNumber);
    }
}
