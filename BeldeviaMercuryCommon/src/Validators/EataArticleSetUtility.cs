/*
 * Compares two sets of article positions, a and b, against article lines that each cover Position
 * through Position+Quantity-1. LoadCount yields, for each line touched by either set, how many
 * positions of a and of b fall inside it. Intersect, Include and EditDelta all decide from these
 * per-line counts, not from the exact positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Beldevia.Mercury.Common.Validators
{
    public class EataArticleSetUtility : IEataArticleSetUtility
    {
        private static IEnumerable<Tuple<int, int, IEataArticle>> LoadCount(IReadOnlyCollection<int> a, IReadOnlyCollection<int> b, IReadOnlyCollection<IEataArticle> articles)
        {
            foreach (var article in articles)
            {
                // Example: Position 10 with Quantity 3 covers positions 10 to 12.
                var to = (article.Position + article.Quantity) - 1;

                var countA = a.Count(v => (v >= article.Position) && (v <= to));
                var countB = b.Count(v => (v >= article.Position) && (v <= to));

                if ((countA > 0) || (countB > 0))
                    yield return Tuple.Create(countA, countB, article);
            }
        }

        public bool Intersect(IReadOnlyCollection<int> a, IReadOnlyCollection<int> b, IReadOnlyCollection<IEataArticle> articles)
        {
            if ((a.Count == 0) || (b.Count == 0))
                return false;

            foreach (var tuple in LoadCount(a, b, articles))
            {
                // Both sets must touch the line and together claim more than its quantity: with
                // quantity 3, two positions in a and two in b give 4 > 3.
                if ((tuple.Item1 != 0) && (tuple.Item2 != 0) && (tuple.Item1 + tuple.Item2 > tuple.Item3.Quantity))
                    return true;
            }

            return false;
        }

        public bool Include(IReadOnlyCollection<int> a, IReadOnlyCollection<int> b, IReadOnlyCollection<IEataArticle> articles)
        {
            if (b.Count == 0)
                return true;

            var tuples = LoadCount(a, b, articles);

            // Holds when, on every touched line, a has at least as many positions as b.
            return tuples.All(t => t.Item2 <= t.Item1);
        }

        [UsedImplicitly]
        public bool EditDelta(ref IReadOnlyCollection<int> a, ref IReadOnlyCollection<int> b, IReadOnlyCollection<IEataArticle> articles)
        {
            // If either set is empty, both are left unchanged and the method reports success.
            if ((a.Count == 0) || (b.Count == 0))
                return true;

            var tuples = LoadCount(a, b, articles);

            var newA = new List<int>(a.Count);
            var newB = new List<int>(b.Count);

            foreach (var tuple in tuples)
            {
                // Returns false before a and b are assigned, so the callers' sets change only when
                // every line fits.
                if (tuple.Item1 + tuple.Item2 > tuple.Item3.Quantity)
                    return false;

                // Within each line, a's count is packed from Position upward and b's count follows
                // straight after. Example: Position 10, Quantity 5, two in a and one in b gives
                // a={10,11} and b={12}. Positions outside every line are not copied.
                var pos = tuple.Item3.Position;

                for (var i = 0; i < tuple.Item1; ++i)
                {
                    newA.Add(pos);
                    ++pos;
                }

                for (var i = 0; i < tuple.Item2; ++i)
                {
                    newB.Add(pos);
                    ++pos;
                }
            }

            a = newA;
            b = newB;

            return true;
        }
    }
}
