using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>
    /// DataBuilder für die Aktivitätsarten
    /// </summary>
    public class ActivityCategoryDataBuilder : CsvDataBuilder<ts_DataActivityType>
    {
        /// <summary>
        /// Die Funktionen zur Generiung der zu exportierenden Daten
        /// </summary>
        /// <remarks>
        /// TS-Purpose: Die <see cref="Tuple"/> enthält jeweils den Namen und die Funktion für eine Spalte.
        /// <br/><br/>
        /// TS-Rules: Die Liste muss die Spalten in der genauen Reihenfolge enthalten.
        ///           Die Namen der Spalten sollen mit den C#-Variablen übereinstimmen um leichter prüfen zu können, ob alles implementiert wurde.
        ///           Alle in dieser Methode angelegten Spalten müssen einen Eintrag in der Metadaten-Datei haben.
        ///           Der Dateiname muss kleingeschrieben sein (wegen Linux).
        /// </remarks>
        protected override Tuple<string, Func<ts_DataActivityType, object>>[] InitializeFunctions()
        {
            // Type is written with the "D" format, so the enum appears as its numeric value rather
            // than its member name. Renaming enum members therefore leaves the output unchanged,
            // but renumbering them changes it. Name and PublishName pass through ConvertLineBreaks
            // so that text containing line breaks does not split a CSV row. The column order here
            // is the file's column order.
            return new[]
                   {
                       Tuple.Create<String, Func<ts_DataActivityType, object>>("ActivityCategoryId", activityCategory => activityCategory.ActivityTypeId),
                       Tuple.Create<String, Func<ts_DataActivityType, object>>("Type", activityCategory => activityCategory.Category.ToString("D")),
                       Tuple.Create<String, Func<ts_DataActivityType, object>>("Name", activityCategory => activityCategory.Name.ConvertLineBreaks()),
                       Tuple.Create<String, Func<ts_DataActivityType, object>>("PublishName", activityCategory => activityCategory.PrintName.ConvertLineBreaks()),
                       Tuple.Create<String, Func<ts_DataActivityType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                       Tuple.Create<String, Func<ts_DataActivityType, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                   };
        }
    }
}
