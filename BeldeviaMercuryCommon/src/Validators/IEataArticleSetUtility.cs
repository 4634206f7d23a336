/*
 * Set tests on two integer collections a and b, checked against a list of IEataArticle entries;
 * EditDelta takes a and b by ref, so it may replace both collections.
 */
using System.Collections.Generic;

namespace Beldevia.Mercury.Common.Validators
{
    public interface IEataArticleSetUtility
    {
        bool Intersect(IReadOnlyCollection<int> a, IReadOnlyCollection<int> b, IReadOnlyCollection<IEataArticle> articles);

        bool Include(IReadOnlyCollection<int> a, IReadOnlyCollection<int> b, IReadOnlyCollection<IEataArticle> articles);

        bool EditDelta(ref IReadOnlyCollection<int> a, ref IReadOnlyCollection<int> b, IReadOnlyCollection<IEataArticle> articles);
    }
}
