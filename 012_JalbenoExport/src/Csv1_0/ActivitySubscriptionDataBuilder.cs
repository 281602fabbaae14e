using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>
    /// DataBuilder für die Zuordnung von Aktivitäten und Abos
    /// </summary>
    public class ActivitySubscriptionDataBuilder : CsvDataBuilder<ts_DataActivitySubscription>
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
        protected override Tuple<string, Func<ts_DataActivitySubscription, object>>[] InitializeFunctions()
        {
            // Each row is one pairing of an activity with a subscription, so the same ActivityId
            // can appear in several rows. SubscriptionId is exported under the name
            // SeasonSubscriptionId. Order here is column order.
            return new[]
                   {
                       Tuple.Create<String, Func<ts_DataActivitySubscription, object>>("ActivityId", data => data.ActivityId),
                       Tuple.Create<String, Func<ts_DataActivitySubscription, object>>("SeasonSubscriptionId", data => data.SubscriptionId),
                       Tuple.Create<String, Func<ts_DataActivitySubscription, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataActivitySubscription, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                   };
        }
    }
}
