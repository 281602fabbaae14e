using System;
using System.Collections.Generic;
using System.Globalization;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A work (a play, an opera, ...) with its creators and versions; productions are made from it (table Works).</summary>
    [ts_Table("WorkId", "Works", "Work")]
    public class ts_DataWork : ts_DataBase
    {
        public int WorkId => Get<int>("WorkId");
        public string Title { get => Get<string>("Title"); set => Set("Title", value); }
        public string OriginalTitle { get => Get<string>("OriginalTitle"); set => Set("OriginalTitle", value); }
        public string SubTitle { get => Get<string>("SubTitle"); set => Set("SubTitle", value); }
        public DateTime? DebutDate { get => Get<DateTime?>("DebutDate"); set => Set("DebutDate", value); }
        public int? DebutYear { get => Get<int?>("DebutYear"); set => Set("DebutYear", value); }
        /// <summary>The first performance's date, else its year only.</summary>
        public DateOrYear DebutDateOrYear => DebutDate is DateTime d ? new DateOrYear(d) : DebutYear is int y ? new DateOrYear(y) : new DateOrYear();
        public string DebutPlace { get => Get<string>("DebutPlace"); set => Set("DebutPlace", value); }
        public string LanguageCode { get => Get<string>("LanguageCode"); set => Set("LanguageCode", value); }
        /// <summary>The name of the language the code names (the code itself when it names no known culture).</summary>
        public string Language
        {
            get
            {
                if (string.IsNullOrWhiteSpace(LanguageCode)) return string.Empty;
                try { return CultureInfo.GetCultureInfo(LanguageCode.Trim()).DisplayName; }
                catch (CultureNotFoundException) { return LanguageCode; }
            }
        }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public int GenreId { get => Get<int>("GenreId"); set => Set("GenreId", value); }
        public ts_DataGenre Genre => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataGenre_C, ts_DataGenre>(GenreId);

        public IList<ts_DataWorkCreator> Creators => IsNew ? new List<ts_DataWorkCreator>() : new ts_DataWorkCreator_C(Connection ?? ts_evt.aktConnection, this);
        public IList<ts_DataWorkVersion> Versions => IsNew ? new List<ts_DataWorkVersion>() : new ts_DataWorkVersion_C(Connection ?? ts_evt.aktConnection, this);

        /// <summary>A title of at most maxLength characters made from a longer one (cut at the last word that fits).</summary>
        public static string BuildTitle(string title, int maxLength)
        {
            title = title?.Trim() ?? string.Empty;
            if (title.Length <= maxLength) return title;
            var cut = title.LastIndexOf(' ', maxLength);
            return (cut > 0 ? title.Substring(0, cut) : title.Substring(0, maxLength)).TrimEnd();
        }

        public override string ToString() => Title;
    }
}
