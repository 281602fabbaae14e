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
    
        /// <summary>The genre's colours (Win32 colours in BackColor/ForeColor; empty parts where none is set).</summary>
        public Jalbeno.Framework.BackAndForeColor Colors => new Jalbeno.Framework.BackAndForeColor(
            GetValue("BackColor") is { } back ? System.Drawing.ColorTranslator.FromWin32(System.Convert.ToInt32(back)) : System.Drawing.Color.Empty,
            GetValue("ForeColor") is { } fore ? System.Drawing.ColorTranslator.FromWin32(System.Convert.ToInt32(fore)) : System.Drawing.Color.Empty);
    }
}
