/*
 * Typed collection of main genre rows that a nested filter can narrow to main genres referenced
 * from table Genres; passing false to the bool constructor hands the base null instead of a
 * filter.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataMainGenre_C : ts_DataBase_C<ts_DataMainGenre>
    {
        public ts_DataMainGenre_C(TsDBA connection) : base(connection) { }
        public ts_DataMainGenre_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The main genres; with filterNotAssociatedWithGenres only those a genre belongs to.</summary>
        public ts_DataMainGenre_C(TsDBA connection, bool filterNotAssociatedWithGenres)
            : base(connection, filterNotAssociatedWithGenres ? new WithGenres() : null, null) { }

        /// <summary>
        /// Apply adds one WHERE condition built through q: the row's MainGenreId must appear in the
        /// MainGenreId column of some Genres row, aliased g in the subquery.
        /// </summary>
        private sealed class WithGenres : ts_DataFilter
        {
            protected internal override void Apply(ts_Query q)
                => q.Where($"{q.C("MainGenreId")} IN (SELECT g.{q.C("MainGenreId", "Genres", "Genre")} FROM {q.T("Genres", "Genre")} g)");
        }
    }
}
