/*
 * Converts between sets of positive article numbers and a compact text of comma-separated values
 * and ranges, such as {1,2,3,5} and "1-3,5". ToString sorts the numbers and collapses consecutive
 * runs, while Parse expands the text into a sorted set. ShortForm and Combine pass text through
 * Parse and then ToString to normalise and merge article lists. Bad input surfaces as
 * FormatException, or as OverflowException from int parsing, and TryParse turns either into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Beldevia.Mercury.Common.Validators
{
    public class EataArticleParser : IEataArticleParser
    {
        private const int Min = 1;
        private const int Max = int.MaxValue;

        private const char GroupSeparator = ',';
        private const char RangeSeparator = '-';

        /// <summary>
        /// Values outside [Min, max] and duplicates throw FormatException, and an empty sequence
        /// gives an empty string. Example: {5,1,2,3} sorts to 1,2,3,5; the run 1-3 is written when
        /// 5 breaks it, and 5 is written after the loop, giving "1-3,5".
        /// </summary>
        public string ToString(IEnumerable<int> articles, int max = Max)
        {
            var builder = new StringBuilder();

            var start = 0;
            var end = 0;
            var first = true;
            var empty = true;

            foreach (var i in articles.OrderBy(a => a))
            {
                if ((i < Min) || (i > max))
                    throw new FormatException();

                if (empty)
                {
                    start = i;
                    end = i;
                    empty = false;
                    continue;
                }

                // After sorting, i <= end can only mean a repeated value, so duplicates are
                // rejected rather than merged.
                if (i <= end)
                    throw new FormatException();

                if (end + 1 == i)
                {
                    end = i;
                    continue;
                }

                // first stays true until a group has been written, so the separator goes before
                // every group except the first.
                if (first)
                    first = false;
                else
                    builder.Append(GroupSeparator);

                builder.Append(start);

                if (end != start)
                {
                    builder.Append(RangeSeparator);
                    builder.Append(end);
                }

                start = i;
                end = i;
            }

            // The last run is still pending when the loop ends and is written here.
            if (empty)
                return string.Empty;

            if (!first)
                builder.Append(GroupSeparator);

            builder.Append(start);

            if (end != start)
            {
                builder.Append(RangeSeparator);
                builder.Append(end);
            }

            return builder.ToString();
        }

        public bool TryParse(string articles, out IEnumerable<int> values, int max = Max)
        {
            try
            {
                values = Parse(articles, max);
                return true;
            }
            catch (Exception e) when (e is FormatException or OverflowException)
            {
                values = null;
                return false;
            }
        }

        /// <summary>
        /// Reverse of ToString. "1-3,5" gives {1,2,3,5}. Overlapping groups are merged by the set.
        /// Empty groups, reversed or equal range bounds such as "3-3", and values outside [Min,
        /// max] throw FormatException; a number beyond an int throws OverflowException.
        /// </summary>
        public IEnumerable<int> Parse(string articles, int max = Max)
        {
            var set = new SortedSet<int>();

            if (string.IsNullOrEmpty(articles))
                throw new FormatException();

            var groups = articles.Split(GroupSeparator);

            foreach (var group in groups)
            {
                if (string.IsNullOrEmpty(group))
                    throw new FormatException();

                // A group such as "-3" splits into "" and "3", and parsing the empty part throws
                // FormatException.
                var range = group.Split(RangeSeparator);

                int start;
                int end;

                switch (range.Length)
                {
                    case 1:
                        start = end = int.Parse(range[0]);
                        break;

                    case 2:
                        start = int.Parse(range[0]);
                        end = int.Parse(range[1]);

                        if (start >= end)
                            throw new FormatException();

                        break;

                    default:
                        throw new FormatException();
                }

                // The counter is a long because with end = int.MaxValue an int counter would wrap
                // on ++i and never end the loop. Each value is checked, so "0-3" fails on 0.
                for (long i = start; i <= end; ++i)
                {
                    if ((i < Min) || (i > max))
                        throw new FormatException();

                    set.Add((int)i);
                }
            }

            return set;
        }

        /// <summary>
        /// Normalises text; for example "3,1-2" parses to {1,2,3} and is written back as "1-3".
        /// </summary>
        public string ShortForm(string articles) => ToString(Parse(articles, Max), Max);

        /// <summary>
        /// Returns null when both inputs are empty. "1-2" and "3,5" join into "1-2,3,5" and come
        /// back as "1-3,5"; overlapping inputs such as "1-3" and "2" collapse to "1-3" because
        /// Parse's set drops the repeat.
        /// </summary>
        public string Combine(string v1, string v2)
        {
            if (string.IsNullOrEmpty(v1))
                return string.IsNullOrEmpty(v2) ? null : ShortForm(v2);

            return ShortForm(string.IsNullOrEmpty(v2) ? v1 : $"{v1}{GroupSeparator}{v2}");
        }
    }
}
