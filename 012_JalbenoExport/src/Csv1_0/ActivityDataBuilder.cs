using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>
    /// DataBuilder für die Aktivitäten ("dvl_spieltage")
    /// </summary>
    public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>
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
        protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
        {
            // Column order is the file layout, so new columns belong at the end, as SaleStateId
            // is. Inserting one elsewhere shifts every later column for readers that go by
            // position. Several column names differ from their sources (StageId from LocationId,
            // AlternativeTitle from BemerkungOnly, PublishInSale from PublishVK), so names cannot
            // be derived from properties. LastModifiedOn uses LastModifiedOnWholeActivity rather
            // than the record's own LastModified. Boolean flags go through ConvertBoolToString,
            // and free text goes through ConvertLineBreaks to keep rows intact.
            return new[]
                   {
                       Tuple.Create<String, Func<ts_DataActivity, object>>("ActivityId", data => data.ActivityId),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("ActivityCategoryId", data => data.ActivityTypeId),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("StageId", data => data.LocationId),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("ProductionId", data => data.ProductionId),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("Date", data => data.Date.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("StartTime", data => data.Start.GetTime()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("EndTime", data => data.End.GetTime()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("PrintStartTime", data => data.PrintStart.ConvertBoolToString()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("PrintEndTime", data => data.PrintEnd.ConvertBoolToString()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("AlternativeTitle", data => data.BemerkungOnly.ConvertLineBreaks()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("PlanningStateId", data => data.ActivityStatus.Status.GetVal()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("PriceGroupId", data => data.PriceCategoryId),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("PublishInWeb", data => data.PublishWeb.ConvertBoolToString()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("StartWebPublishingOn", data => data.StartWeb.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("PublishInSale", data => data.PublishVK.ConvertBoolToString()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("StartSalePublishingOn", data => data.StartVK.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("ExternalActivityId", data => data.ExterneSpielplanID),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("LastModifiedOn", data => data.LastModifiedOnWholeActivity.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataActivity, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                       new Tuple<String, Func<ts_DataActivity, object>>("SaleStateId", data => ExportHelper.GetStringValue(data.SaleStateId))
                   };
        }
    }
}
