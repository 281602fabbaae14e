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
        /// <summary>What the genre's works are (column WorkTyp, flags of WorkTyps).</summary>
        public WorkTyps WorkTyp { get => (WorkTyps)(Get<int?>("WorkTyp") ?? 0); set => Set("WorkTyp", (int)value); }

        /// <summary>The kinds of work a genre holds; Program marks the genres of the programme (productions).</summary>
        [System.Flags]
        public enum WorkTyps
        {
            None = 0,
            workTyp0 = None,
            Program = 1,
            // The names the export versions (012) give the genres of the works of the program.
            Collective = Program,
            EigenesStueck = Program,
            Production = Program,
            Produktion = Program,
            ProduktionFlag = Program,
            RehearsalWork = Program,
            Repertoire = Program,
            Stuck = Program,
            Stueck = Program,
            Stuecke = Program,
            WtProduktionen = Program
        }
        public ts_DataMainGenre MainGenre => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataMainGenre_C, ts_DataMainGenre>(MainGenreId);

        public override string ToString() => Name;
    
        /// <summary>The genre's colours (Win32 colours in BackColor/ForeColor; empty parts where none is set).</summary>
        public Jalbeno.Framework.BackAndForeColor Colors => new Jalbeno.Framework.BackAndForeColor(
            GetValue("BackColor") is { } back ? System.Drawing.ColorTranslator.FromWin32(System.Convert.ToInt32(back)) : System.Drawing.Color.Empty,
            GetValue("ForeColor") is { } fore ? System.Drawing.ColorTranslator.FromWin32(System.Convert.ToInt32(fore)) : System.Drawing.Color.Empty);
        public System.Drawing.Color BackColor => Colors.BackColor;
        public System.Drawing.Color ForeColor => Colors.ForeColor;
    }
}
