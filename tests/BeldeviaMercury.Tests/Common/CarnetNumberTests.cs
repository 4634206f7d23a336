/*
 * Checks CarnetNumberValidator on three tasks: cleaning a typed carnet number, deciding whether a
 * number is well formed, and telling a numeric id apart from a carnet number in one input.
 */
using Beldevia.Mercury.Common.Validators;
using Xunit;

namespace Beldevia.Mercury.Tests.Common
{
    public class CarnetNumberTests
    {
        private readonly CarnetNumberValidator _validator = new CarnetNumberValidator();

        [Fact]
        public void ValidateAndClean_GivesTheUpperCaseNumberWithoutSeparators()
        {
            // Surrounding spaces, inner spaces, '-' and '/' all go, and the letters are
            // upper-cased.
            var number = " be-12 ab/34 ";

            Assert.True(_validator.ValidateAndClean(ref number));
            Assert.Equal("BE12AB34", number);
        }

        // 4 to 25 ASCII letters or digits, nothing else.
        [Theory]
        [InlineData(null, false)]
        [InlineData("AB12", true)]
        [InlineData("ABCDEFGHIJKLMNOPQRSTUVWX12", false)]
        [InlineData("AB-12", false)]
        public void IsValid_FollowsTheLengthAndAlphabetRule(string? number, bool valid)
        {
            // IsValid does no cleaning, so "AB-12" fails on its '-'. The 26-character case fails
            // only on length, one above 25.
            Assert.Equal(valid, _validator.IsValid(number));
        }

        // Cleaning runs first and is handed back even when the cleaned text then fails.
        [Theory]
        [InlineData("a-b.c", "ABC")]
        [InlineData("--- ", "")]
        public void ValidateAndClean_ReturnsTheCleanedTextOfAnInvalidNumber(string input, string cleaned)
        {
            // "a-b.c" cleans to "ABC", three characters, one short of the minimum. "--- " cleans
            // to the empty string.
            Assert.False(_validator.ValidateAndClean(ref input));
            Assert.Equal(cleaned, input);
        }

        // Text that is a long is an id; anything else is cleaned into a number.
        [Theory]
        [InlineData("123456", 123456L, null)]
        [InlineData("be 12-ab", null, "BE12AB")]
        public void Parse_TellsIdsFromNumbers(string? input, long? id, string? number)
        {
            // "123456" reads as a long, so only the id is set. "be 12-ab" does not, so it is
            // cleaned and comes back as the number with the id null.
            Assert.True(_validator.Parse(input, out var carnetId, out var carnetNumber));
            Assert.Equal(id, carnetId);
            Assert.Equal(number, carnetNumber);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("a!b")]
        public void Parse_RefusesWhatIsNeitherIdNorNumber(string? input)
        {
            // On refusal both outputs are null.
            Assert.False(_validator.Parse(input, out var carnetId, out var carnetNumber));
            Assert.Null(carnetId);
            Assert.Null(carnetNumber);
        }
    }
}
