/*
 * Row of table MainGenres whose properties read and write their named columns through the base Get
 * and Set.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A row of table MainGenres.</summary>
    [ts_Table("MainGenreId", "MainGenres", "MainGenre")]
    public class ts_DataMainGenre : ts_DataBase
    {
        public int MainGenreId => Get<int>("MainGenreId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }

        /// <summary>
        /// A null Name makes ToString return null as well.
        /// </summary>
        public override string ToString() => Name;
    }
}
