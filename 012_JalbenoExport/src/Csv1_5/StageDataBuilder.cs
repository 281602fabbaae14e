/*
 * Defines the CSV 1.5 columns for ts_DataLocation records. Each location's address and contact
 * columns are drawn from its linked Person. Column extractors guard against a missing Person or an
 * empty address list by writing an empty string. Homepage and Phone come from
 * GetCommunicationData, which scans the person's communication entries. The resulting pairs are
 * consumed by the inherited CsvDataBuilder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Export.Csv1_5
{
    public class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
    {
        protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
        {
            // There are fourteen entries (12 + 2). ExternalStageId is always 0, whatever the
            // record holds. The address columns, AddressName included, are empty when Person is
            // null or has no addresses, and otherwise read only Adressen[0]. So a person with a
            // name but no address still exports an empty AddressName. Country adds a third guard,
            // giving an empty string when the first address has no Country, and otherwise writes
            // its Code.
            return new Tuple<string, Func<ts_DataLocation, object>>[12 + 2]
            {
                Tuple.Create<string, Func<ts_DataLocation, object>>("StageId", (ts_DataLocation data) => data.LocationId),
                Tuple.Create<string, Func<ts_DataLocation, object>>("Name", (ts_DataLocation data) => ExportHelper.ConvertLineBreaks(data.Name)),
                Tuple.Create<string, Func<ts_DataLocation, object>>("Sort", (ts_DataLocation data) => data.Sort),
                Tuple.Create<string, Func<ts_DataLocation, object>>("ExternalStageId", (ts_DataLocation data) => 0),
                Tuple.Create<string, Func<ts_DataLocation, object>>("Seats", (ts_DataLocation data) => data.Plaeze),
                Tuple.Create<string, Func<ts_DataLocation, object>>("AddressName", (ts_DataLocation data) => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Fullname),
                Tuple.Create<string, Func<ts_DataLocation, object>>("Street", (ts_DataLocation data) => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Street),
                Tuple.Create<string, Func<ts_DataLocation, object>>("Zip", (ts_DataLocation data) => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].PostCode),
                Tuple.Create<string, Func<ts_DataLocation, object>>("City", (ts_DataLocation data) => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].City),
                Tuple.Create<string, Func<ts_DataLocation, object>>("Country", (ts_DataLocation data) => data.Person == null ? string.Empty : data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code),
                Tuple.Create<string, Func<ts_DataLocation, object>>("Homepage", (ts_DataLocation data) => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.WebSite, false)),
                Tuple.Create<string, Func<ts_DataLocation, object>>("Phone", (ts_DataLocation data) => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Phone, true)),
                Tuple.Create<string, Func<ts_DataLocation, object>>("LastModifiedOn", (ts_DataLocation data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataLocation, object>>("LastModifiedBy", (ts_DataLocation data) => ExportHelper.GetUserName(data.UserModified))
            };
        }

        /// <summary>
        /// Returns the Communication text of the first entry in Person.Kommunikations that
        /// qualifies, or an empty string when none does. Homepage calls it with commercialOnly
        /// false and Phone with true.
        /// </summary>
        private string GetCommunicationData(ts_DataLocation data, ts_DataCommunicationType.KomTyp communicationType, bool commercialOnly)
        {
            // A location without a linked Person has no communication data, so both contact
            // columns become empty.
            if (data.Person == null)
            {
                return string.Empty;
            }
            // The list is scanned in stored order, and the first qualifying entry wins. Later
            // entries of the same medium are ignored.
            foreach (ts_DataKom communication in data.Person.Kommunikations)
            {
                // An entry qualifies when its medium matches, it is not marked secret, and, if
                // commercialOnly is set, its type is commercial. For example, with commercialOnly
                // true, a non-secret private phone entry is skipped and a later non-secret
                // commercial phone is returned.
                if (communication.PersKTyp.Medium == communicationType && (!commercialOnly || communication.PersKTyp.IsCommercial) && !communication.IsSecret)
                {
                    return communication.Communication;
                }
            }
            // Reached when no entry matches. Secret-only or wrong-medium lists also end here.
            return string.Empty;
        }
    }
}
