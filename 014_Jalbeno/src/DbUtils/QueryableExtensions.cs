/*
 * Adds query helpers: ConditionalWhere adds a filter to an IQueryable only when a condition holds,
 * and ToListAsync reads an async stream into a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DbUtils
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> ConditionalWhere<T>(this IQueryable<T> source, Func<bool> condition, Expression<Func<T, bool>> predicate)
        {
            // The condition is evaluated once, here, when the query is built; later changes to
            // what it reads do not affect the returned query.
            if (condition())
            {
                return source.Where(predicate);
            }
            else
            {
                return source;
            }
        }

        public static IQueryable<T> ConditionalWhere<T>(this IQueryable<T> source, bool condition, Expression<Func<T, bool>> predicate)
        {
            // The bool is captured in a lambda so both overloads share one code path.
            return ConditionalWhere(source, () => condition, predicate);
        }

        /// <summary>
        /// Converts the provided <see cref="IAsyncEnumerable{T}"/> to an <see cref="ICollection{T}"/>.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="asyncEnumerable"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static async Task<ICollection<T>> ToListAsync<T>(this IAsyncEnumerable<T> asyncEnumerable)
        {
            if (asyncEnumerable == null)
            {
                throw new ArgumentNullException(nameof(asyncEnumerable));
            }

            List<T> list = new List<T>();

            // await using disposes the enumerator even if MoveNextAsync throws partway; in that
            // case the items already read are lost along with the list.
            await using (IAsyncEnumerator<T> enumerator = asyncEnumerable.GetAsyncEnumerator())
            {
                while (await enumerator.MoveNextAsync())
                {
                    var item = enumerator.Current;
                    list.Add(item);
                }
            }

            return list;
        }

    }
}
