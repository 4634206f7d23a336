/*
 * Tests WeightConverter, which reads unit spellings into WeightUnit, normalises them and converts
 * between gram, kilogram and tonne. It also tests TotalWeightConverter, which uses WeightConverter
 * to total a carnet's items. The Number and Items helpers parse items from a compact text form,
 * with "-" for a missing weight. Sum and Load report through two out values, and both are null
 * when no total can be given.
 */
using System;
using System.Globalization;
using System.Linq;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Units;
using Xunit;

namespace Beldevia.Mercury.Tests.Common
{
    public class WeightTests
    {
        private readonly WeightConverter _converter = new WeightConverter();

        /// <summary>
        /// Parses with the invariant culture so that "1.5" means one and a half on any host.
        /// </summary>
        private static decimal? Number(string text) =>
            text == "-" ? null : decimal.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>
        /// "500 g;2 kg" → two items; "-" stands for an item without weight.
        /// </summary>
        private static Item[] Items(string list) =>
            list.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(i => i.Split(' '))
                .Select(p => new Item { Weight = Number(p[0]), WeightUnit = p[1] })
                .ToArray();

        [Fact]
        public void UnitsAreRecognisedNormalisedConvertedAndTotalled()
        {
            // Units are read trimmed and without regard to case: " KG " is KiloGram, and Normalize
            // turns "Kilogram" into kg.
            Assert.True(_converter.IsStandard(" KG ", out var unit));
            Assert.Equal(WeightUnit.KiloGram, unit);
            Assert.Equal("kg", _converter.Normalize("Kilogram"));
            Assert.Equal(1.5m, _converter.Convert(WeightUnit.Gram, 1500m, WeightUnit.KiloGram));

            // 500 g is 0.5 kg, and added to 2 kg that gives 2.5 kg. The total stays in kg because
            // it lies between 1 kg and 1000 kg.
            new TotalWeightConverter(_converter).Sum(Items("500 g;2 kg"), out var total, out var totalUnit);
            Assert.Equal((2.5m, "kg"), (total, totalUnit));
        }

        [Theory]
        [InlineData("Gr", WeightUnit.Gram)]
        [InlineData("TONNE", WeightUnit.Tonne)]
        [InlineData(" l", WeightUnit.Litter)]
        public void IsStandard_KnowsEachSpelling(string text, WeightUnit expected)
        {
            Assert.True(_converter.IsStandard(text, out var unit));
            Assert.Equal(expected, unit);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("oz")]
        public void UnknownUnits_AreNotStandardAndStayAsWritten(string? text)
        {
            // An unknown or null unit fails in every form: the bool overload gives false, the
            // nullable one gives null, Normalize returns the text unchanged and ParseStandard
            // throws.
            Assert.False(_converter.IsStandard(text, out _));
            Assert.Null(_converter.IsStandard(text));
            Assert.Equal(text, _converter.Normalize(text));
            Assert.Throws<ArgumentOutOfRangeException>(() => _converter.ParseStandard(text));
        }

        // Any trimmed text of 1 to 10 characters is a valid (free) unit.
        [Theory]
        [InlineData(" stones ", "stones")]
        [InlineData("12345678901", null)]
        [InlineData("  ", null)]
        [InlineData(null, null)]
        public void IsValid_AcceptsShortFreeText(string? text, string? expected)
        {
            // IsValid gives true only together with the trimmed unit; eleven characters, blanks
            // and null all fail with a null unit.
            Assert.Equal(expected != null, _converter.IsValid(text, out var unit));
            Assert.Equal(expected, unit);
        }

        // 1 t = 1000 kg = 1000000 g; the three overloads must agree.
        [Theory]
        [InlineData(WeightUnit.Gram, "2500000", WeightUnit.Tonne, "2.5")]
        [InlineData(WeightUnit.KiloGram, "1.5", WeightUnit.Gram, "1500")]
        [InlineData(WeightUnit.Tonne, "1.2", WeightUnit.KiloGram, "1200")]
        [InlineData(WeightUnit.Litter, "3", WeightUnit.Litter, "3")]
        public void Convert_UsesTheMetricFactors(WeightUnit from, string value, WeightUnit to, string expected)
        {
            var source = Number(value).Value;
            var result = Number(expected).Value;

            Assert.Equal(result, _converter.Convert(from, source, to));
            // The double result must match to 9 decimal places. The float result only needs to be
            // within a millionth of the value, since a float carries about seven significant
            // digits.
            Assert.Equal((double)result, _converter.Convert(from, (double)source, to), 9);
            Assert.Equal((double)result, _converter.Convert(from, (float)source, to), (double)result * 1e-6);
        }

        [Theory]
        [InlineData(WeightUnit.Litter, WeightUnit.KiloGram)]
        public void Convert_RefusesWeightToVolume(WeightUnit from, WeightUnit to)
        {
            // Litre is a volume, so converting it to a weight must throw in all three overloads.
            Assert.Throws<ArgumentException>(() => _converter.Convert(from, 1m, to));
            Assert.Throws<ArgumentException>(() => _converter.Convert(from, 1d, to));
            Assert.Throws<ArgumentException>(() => _converter.Convert(from, 1f, to));
        }

        // The total is kept in kg (or l), then shown in t from 1000 kg and in g under 1 kg, rounded
        // to 2 decimals; a mix of weight and volume, an unknown unit or no weight at all gives none.
        [Theory]
        [InlineData("1000 g", "1", "kg")]
        [InlineData("0.004 kg", "4", "g")]
        [InlineData("1234.567 kg", "1.23", "t")]
        [InlineData("1 l;2000 lt", "2001", "l")]
        [InlineData("- oz;2 kg", "2", "kg")]
        [InlineData("1 kg;1 l", null, null)]
        [InlineData("1 kg;2 oz", null, null)]
        [InlineData("- kg", null, null)]
        public void Sum_TotalsTheItemsInAReadableUnit(string? items, string? weight, string? unit)
        {
            // Traced: 1234.567 kg is at least 1000 kg, so it is shown as 1.234567 t, rounded to
            // 1.23. 0.004 kg is under 1 kg, so it is shown as 4 g. In "- oz;2 kg" the item without
            // weight is left out, so its unknown unit does not void the total.
            new TotalWeightConverter(_converter).Sum(Items(items), out var total, out var totalUnit);

            Assert.Equal((weight == null ? null : Number(weight), unit), (total, totalUnit));
        }

        // A stated total with a unit and above zero wins; otherwise the general list is summed.
        [Theory]
        [InlineData("3", "Kilogram", "3", "kg")]
        [InlineData("0", "kg", "2.5", "kg")]
        [InlineData("5", null, "2.5", "kg")]
        public void Load_PrefersTheStatedTotal(string? totalWeight, string? totalUnit, string? weight, string? unit)
        {
            // Every case uses the same general list, which sums to 2.5 kg, so an expected 2.5
            // shows that the list replaced the stated total.
            var carnet = new Carnet { TotalWeight = Number(totalWeight), TotalWeightUnit = totalUnit, GeneralList = Items("500 g;2 kg") };

            new TotalWeightConverter(_converter).Load(carnet, out var total, out var loadedUnit);

            Assert.Equal((Number(weight), unit), (total, loadedUnit));
        }

        [Fact]
        public void Load_WithoutATotalOrAGeneralList_GivesNoWeight()
        {
            // An empty Carnet has neither a total nor a general list, and Load must give two nulls
            // rather than throw.
            new TotalWeightConverter(_converter).Load(new Carnet(), out var total, out var unit);

            Assert.Null(total);
            Assert.Null(unit);
        }
    }
}
