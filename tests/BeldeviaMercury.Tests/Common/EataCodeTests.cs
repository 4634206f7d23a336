using System;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Validators;
using Xunit;

namespace Beldevia.Mercury.Tests.Common
{
    /// <summary>
    /// Expected codes are worked out by hand from the layout: symbol 0 = version bit 0x10, cancel
    /// bit 0x04 and the type's high 2 bits; symbol 1 = the type's low 2 bits (0x18) and the index's
    /// high 3 bits; symbol 2 = the index's low 5 bits; then the data 5 bits a symbol, most
    /// significant first, zero-padded; last the sum of all symbols mod 32. The alphabet is
    /// A-H J-N P-Z 2-9.
    /// </summary>
    public class EataCodeTests
    {
        private readonly EataCodeGenerator _generator = new EataCodeGenerator();

        [Theory]
        [InlineData(TransactionType.ReExport, 200, true, "FF00A4", "FGJ96ALJA")]
        public void TransactionCode_EncodesAndDecodesTypeIndexCancelationAndData(TransactionType type, byte index, bool cancelation, string hex, string code)
        {
            var data = Convert.FromHexString(hex);

            Assert.Equal(code, _generator.GenerateCode(type, index, cancelation, data));

            // Codes are read case-insensitively.
            Assert.True(_generator.IsValidCode(code.ToLowerInvariant(), out var t, out var i, out var c, out var d));
            Assert.Equal((type, index, cancelation), (t, i, c));
            Assert.Equal(data, d);
        }

        [Theory]
        [InlineData("FGJ96ALJB")] // wrong check character
        [InlineData("AAAAAAA")] // 7 characters, under the minimum of 8
        [InlineData("FGJ96ALIA")] // I is not in the alphabet
        [InlineData("XGJ96ALJS")] // version bit set in symbol 0
        [InlineData("EGJ96ALJ9")] // type 0
        [InlineData(null)]
        public void TransactionCode_RefusesMalformedCodes(string? code)
        {
            Assert.False(_generator.IsValidCode(code, out _, out _, out _, out _));
        }

        // Layout: a version symbol 0, the data 5 bits a symbol, the check character.
        [Theory]
        [InlineData("0102030405", "AAEBAGBAFT")]
        public void ValidationCode_EncodesAndDecodesTheData(string hex, string code)
        {
            var data = Convert.FromHexString(hex);

            Assert.Equal(code, _generator.GenerateValidationCode(data));
            Assert.True(_generator.IsValidValidationCode(code, out var decoded));
            Assert.Equal(data, decoded);
        }

        [Theory]
        [InlineData("AAEBAGBAFU")] // wrong check character
        [InlineData("SAEBAGBAFB")] // version bit set
        public void ValidationCode_RefusesMalformedCodes(string code)
        {
            Assert.False(_generator.IsValidValidationCode(code, out var data));
            Assert.Null(data);
        }
    }
}
