namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A row of table Genres.</summary>
    [ts_Table("GenreId", "Genres", "Genre")]
    public class ts_DataGenre : ts_DataBase
    {
        public int GenreId => Get<int>("GenreId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int MainGenreId { get => Get<int>("MainGenreId"); set => Set("MainGenreId", value); }
        public short? Sort { get => Get<short?>("Sort"); set => Set("Sort", value); }
        public bool IsSpezialEvent { get => Get<bool>("IsSpecialEvent"); set => Set("IsSpecialEvent", value); }
        public ts_DataMainGenre MainGenre => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataMainGenre_C, ts_DataMainGenre>(MainGenreId);

        public override string ToString() => Name;
    }
}
