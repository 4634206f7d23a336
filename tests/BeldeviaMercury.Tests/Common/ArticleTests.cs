/*
 * Checks two article tools against small hand-made inputs. EataArticleParser turns position lists
 * such as "1-3,5" into sorted integers, writes integers back in that form, and merges two lists.
 * EataArticleSetUtility compares two sets of positions against articles that each cover a run of
 * positions given by their quantity. Both test classes build their integer inputs with the same
 * Ints helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldevia.Mercury.Common.Validators;
using Xunit;

namespace Beldevia.Mercury.Tests.Common
{
    public class ArticleListTests
    {
        /// <summary>
        /// xUnit builds a new test class instance for every test, so each test gets its own parser.
        /// </summary>
        private readonly EataArticleParser _parser = new EataArticleParser();

        /// <summary>
        /// "1 2 3" → {1, 2, 3}; "" → {}.
        /// </summary>
        internal static int[] Ints(string list) => list.Length == 0 ? new int[0] : list.Split(' ').Select(int.Parse).ToArray();

        [Fact]
        public void ListsAreParsedFormattedAndCombined()
        {
            // Parse returns the values in ascending order whatever order the groups were written
            // in: "8-9,1-3,5" gives 1, 2, 3, 5, 8, 9.
            Assert.Equal(new[] { 1, 2, 3, 5, 8, 9 }, _parser.Parse("8-9,1-3,5"));
            // ToString sorts first, then folds each run of consecutive values into "first-last":
            // 1, 2, 3 becomes "1-3", 5 stays alone, 8, 9 becomes "8-9".
            Assert.Equal("1-3,5,8-9", _parser.ToString(new[] { 9, 5, 1, 8, 2, 3 }));
            // Combine takes the union, {1,2,3} with {2,3,4,5,9}, and writes it in the same form.
            Assert.Equal("1-5,9", _parser.Combine("1-3", "2-5,9"));
        }

        // The last group is written after the loop, so single values and ranges at the end are
        // the cases to watch.
        [Theory]
        [InlineData("", "")]
        [InlineData("7", "7")]
        [InlineData("1 2 4 6 7 8", "1-2,4,6-8")]
        public void ToString_WritesRunsAsRangesAndOthersAlone(string values, string expected)
        {
            // "1 2 4 6 7 8" gives runs 1-2 and 6-8 with 4 alone; 6-8 is the group still open when
            // the loop ends.
            Assert.Equal(expected, _parser.ToString(Ints(values)));
            // The round trip skips the empty case because TryParse refuses "".
            if (expected.Length > 0)
                Assert.Equal(Ints(values), _parser.Parse(expected));
        }

        /// <summary>
        /// The second argument of ToString is the highest allowed position; a value of 0 or a
        /// repeated value makes it throw FormatException.
        /// </summary>
        [Theory]
        [InlineData("1 1", 100)] // duplicate
        [InlineData("0", 100)] // positions start at 1
        public void ToString_RefusesDuplicatesAndOutOfRangeValues(string values, int max)
        {
            Assert.Throws<FormatException>(() => _parser.ToString(Ints(values), max));
        }

        [Theory]
        [InlineData("")]
        [InlineData("1,,2")]
        [InlineData("3-3")]
        [InlineData("1-2-3")]
        [InlineData("a")]
        [InlineData("2-4")] // 4 is above max 3
        [InlineData("99999999999")] // beyond an int
        public void TryParse_RefusesMalformedLists(string list)
        {
            // Every case is read with 3 as the highest allowed position.
            Assert.False(_parser.TryParse(list, out var values, 3));
            // A refused list gives null, never a partly filled array.
            Assert.Null(values);
        }

        [Theory]
        [InlineData(null, null, null)]
        [InlineData("", "3,1-2", "1-3")]
        [InlineData("5,4", null, "4-5")]
        public void Combine_NormalisesWhenOneSideIsEmpty(string? v1, string? v2, string? expected)
        {
            // Both sides null gives null; an empty or null side counts as nothing, and the other
            // side still comes back sorted and folded, as "3,1-2" gives "1-3".
            Assert.Equal(expected, _parser.Combine(v1, v2));
        }
    }

    public class ArticleSetTests
    {
        /// <summary>
        /// Only Position and Quantity matter to the utility here.
        /// </summary>
        private class Article : IEataArticle
        {
            public int Position { get; set; }
            public int Quantity { get; set; }
        }

        private readonly EataArticleSetUtility _utility = new EataArticleSetUtility();

        // Article 1 covers positions 1-5 (quantity 5), article 6 covers position 6.
        private static readonly IReadOnlyCollection<IEataArticle> Articles = new[]
        {
            new Article { Position = 1, Quantity = 5 },
            new Article { Position = 6, Quantity = 1 },
        };

        private static int[] Ints(string list) => ArticleListTests.Ints(list);

        // Two sets conflict when, on one article, they together use more than its quantity.
        [Theory]
        [InlineData("1 2 3", "2 4 5", true)] // 6 > 5 on article 1
        [InlineData("1 2 3", "6", false)] // different articles
        [InlineData("", "1 2 3 4 5 6", false)]
        public void Intersect_FindsArticlesAskedBeyondTheirQuantity(string a, string b, bool expected)
        {
            // Usage is counted per article: "1 2 3" and "2 4 5" each use three positions of
            // article 1, and 3 + 3 = 6 exceeds its quantity of 5.
            Assert.Equal(expected, _utility.Intersect(Ints(a), Ints(b), Articles));
        }

        // b is included in a when on every article b uses no more positions than a.
        [Theory]
        [InlineData("1 2 3", "4 5", true)]
        [InlineData("1 2", "3 4 5", false)]
        [InlineData("", "1 2", false)]
        public void Include_ComparesTheCountsPerArticle(string a, string b, bool expected)
        {
            // "1 2 3" against "4 5": b uses 2 positions of article 1 and a uses 3. With a empty,
            // b's 2 positions exceed a's 0.
            Assert.Equal(expected, _utility.Include(Ints(a), Ints(b), Articles));
        }

        [Fact]
        public void EditDelta_RenumbersBothSetsFromEachArticleStart()
        {
            IReadOnlyCollection<int> a = new[] { 3, 5, 6 };
            IReadOnlyCollection<int> b = new[] { 4 };

            // a uses two positions of article 1 (3 and 5), so they become 1 and 2, and 6 stays 6
            // as the start of its own article. b's single position on article 1 comes after a's
            // two, giving 3.
            Assert.True(_utility.EditDelta(ref a, ref b, Articles));
            Assert.Equal(new[] { 1, 2, 6 }, a);
            Assert.Equal(new[] { 3 }, b);
        }

        [Fact]
        public void EditDelta_RefusesSetsThatOverflowAnArticle()
        {
            IReadOnlyCollection<int> a = new[] { 6 };
            IReadOnlyCollection<int> b = new[] { 6 };

            // Article 6 has quantity 1 and both sets ask for it, so together they use 2.
            Assert.False(_utility.EditDelta(ref a, ref b, Articles));
            // On refusal a is left as it was.
            Assert.Equal(new[] { 6 }, a);
        }
    }
}
