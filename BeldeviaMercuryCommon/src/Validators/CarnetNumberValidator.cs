/*
 * Checks and normalises carnet numbers, and sorts raw input into either a numeric id or a cleaned
 * carnet number. Clean drops every character that is not a letter or digit and upper-cases
 * lowercase letters. IsValid then requires 4 to 25 ASCII letters or digits, which is why
 * ValidateAndClean cleans before it validates. Parse tries a long id first and only then falls
 * back to the cleaned number.
 */
using System.Text;
using System.Text.RegularExpressions;
using JetBrains.Annotations;

// ReSharper disable InconsistentNaming

namespace Beldevia.Mercury.Common.Validators
{
    [UsedImplicitly]
    public class CarnetNumberValidator : ICarnetNumberValidator
    {
        private readonly Regex _regex = new Regex(@"^[a-zA-Z0-9]{4,25}$");

        public bool IsValid(string number)
        {
            return !string.IsNullOrEmpty(number) && _regex.IsMatch(number);
        }

        public string Clean(string number)
        {
            if (string.IsNullOrEmpty(number))
                return null;

            // Capacity and maximum capacity both equal the input length, because each input
            // character appends at most one character.
            var builder = new StringBuilder(number.Length, number.Length);

            foreach (var c in number)
            {
                // Example: "ab-12 3" becomes "AB123". char.IsUpper and char.IsLower also accept
                // non-ASCII letters, which the ASCII-only pattern then rejects.
                if (char.IsUpper(c) || char.IsDigit(c))
                    builder.Append(c);
                else if (char.IsLower(c))
                    builder.Append(char.ToUpper(c));
            }

            return builder.ToString();
        }

        [UsedImplicitly]
        public bool ValidateAndClean(ref string number)
        {
            number = Clean(number);

            return IsValid(number);
        }

        [UsedImplicitly]
        public bool Parse(string input, out long? carnetId, out string carnetNumber)
        {
            carnetId = null;
            carnetNumber = null;

            if (string.IsNullOrEmpty(input))
                return false;

            // Input made only of digits, such as "12345", is taken as an id, so a carnet number
            // made only of digits never reaches carnetNumber.
            if (long.TryParse(input, out var id))
            {
                carnetId = id;
                return true;
            }

            var number = input;
            if (!ValidateAndClean(ref number))
                return false;

            carnetNumber = number;
            return true;
        }
    }
}
