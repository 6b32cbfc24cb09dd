/*
 * Extension methods that handle filtering, set operations, removal, de-duplication, disposal and
 * null-tolerant checks on sequences and lists. Comparisons are made with caller-supplied delegates
 * or key selectors. The query methods are lazy and run only when the result is enumerated. The
 * list methods change the given list in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Helper extensions to LINQ.
    /// http://www.fssnip.net/dX
    /// </summary>
    public static class LinqExtensions
    {
        public static IEnumerable<TSource> Except<TSource>(
            this IEnumerable<TSource> first, IEnumerable<TSource> second,
            Func<TSource, TSource, bool> comparer)
        {
            // Keeps each item of first that matches no item of second; the whole of second is
            // scanned again for every item of first.
            return first.Where(x => second.Count(y => comparer(x, y)) == 0);
        }

        public static IEnumerable<TSource> Intersect<TSource>(this IEnumerable<TSource> first,
            IEnumerable<TSource> second, Func<TSource, TSource, bool> comparer)
        {
            return first.Where(x => second.Any(y => comparer(x, y)));
        }

        public static IEnumerable<TSource> Union<TSource>(
            this IEnumerable<TSource> first, IEnumerable<TSource> second,
            Func<TSource, TSource, bool> comparer)
        {
            // How duplicates are found rests on the LambdaComparer built from the delegate.
            return first.Union(second, new LambdaComparer<TSource>(comparer));
        }

        public static void RemoveAll<TSource>(this IList<TSource> list, TSource itemToRemove)
        {
            RemoveAll(list, itemToRemove, (x, y) => x.Equals(y));
        }

        public static void RemoveAll<TSource>(this IList<TSource> list, TSource itemToRemove,
            Func<TSource, TSource, bool> comparer)
        {
            // Walks backwards so removing an element does not shift the ones still to check: for
            // [a, b, a], index 2 goes first, then index 0.
            for (var i = list.Count - 1; i >= 0; i--)
            {
                if (comparer(list[i], itemToRemove))
                    list.RemoveAt(i);
            }
        }

        public static IEnumerable<TSource> Distinct<TSource, TProperty>(
            this IEnumerable<TSource> list, Func<TSource, TProperty> property)
        {
            var processed = new HashSet<TProperty>();
            foreach (var item in list)
            {
                // HashSet.Add returns false for a key already seen, so only the first item per key
                // is yielded; keys 1, 2, 1 yield the first two items. Each enumeration starts with
                // a new set.
                if (processed.Add(property(item)))
                {
                    yield return item;
                }
            }
        }

        public static void DisposeAndClear<TSource>(this IList<TSource> list)
        {
            // A null list does nothing; elements that are not IDisposable are only cleared.
            if (list != null)
            {
                foreach (var disposable in list.OfType<IDisposable>())
                    disposable.Dispose();
                list.Clear();
            }
        }

        public static bool IsEmpty<TSource>(this IEnumerable<TSource> list)
        {
            // Null counts as empty, so IsEmpty and IsNotEmpty are always opposites.
            return list == null || !list.Any();
        }

        public static bool IsNotEmpty<TSource>(this IEnumerable<TSource> list)
        {
            return list != null && list.Any();
        }

        public static void AddIfNotNull<TSource>(this IList<TSource> list, TSource item)
        {
            if (item != null)
                list.Add(item);
        }

        public static void AddRangeIfNotNull<TSource>(this List<TSource> list, IEnumerable<TSource> collection)
        {
            // Skips a null collection, and null items through AddIfNotNull.
            if (collection != null)
            {
                foreach (var item in collection)
                {
                    list.AddIfNotNull(item);
                }
            }
        }

        public static IEnumerable<TKey> GetDuplicatedKeys<TSource, TKey>(this IEnumerable<TSource> list, Func<TSource, TKey> keySelector)
        {
            // Yields each key found more than once, in order of first appearance: keys a, b, a
            // yield a.
            return list.GroupBy(keySelector).Where(x => x.Count() > 1).Select(x => x.Key);
        }
    }
}
