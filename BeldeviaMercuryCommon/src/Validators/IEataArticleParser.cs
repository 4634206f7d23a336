/*
 * Converts between a text list of article numbers and integers; every method except ShortForm and
 * Combine accepts a max that defaults to int.MaxValue.
 */
using System.Collections.Generic;

namespace Beldevia.Mercury.Common.Validators
{
    public interface IEataArticleParser
    {
        string ToString(IEnumerable<int> articles, int max = int.MaxValue);

        IEnumerable<int> Parse(string articles, int max = int.MaxValue);

        bool TryParse(string articles, out IEnumerable<int> values, int max = int.MaxValue);

        string ShortForm(string articles);

        string Combine(string v1, string v2);
    }
}
