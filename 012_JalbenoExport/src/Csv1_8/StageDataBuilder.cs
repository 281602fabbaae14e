/*
 * Builds the CSV columns for stages from ts_DataLocation records. This includes an address taken
 * from the location's linked Person and homepage and phone values obtained through
 * GetCommunicationData. The using alias binds ts_DataCommunicationType to the Personal namespace's
 * type, which supplies the KomTyp values used for those two columns.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using ts_DataCommunicationType = Jalbeno.DataClasses.Personal.ts_DataCommunicationType;

namespace Jalbeno.Export.Csv1_8;

public partial class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
{
    /// <summary>
    /// ExternalStageId is always written as 0, and Seats comes from Plaeze. Homepage asks
    /// GetCommunicationData for the HOMEPAGE type with false, and Phone asks for the BUSINESS type
    /// with true.
    /// </summary>
    protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
    {
        // Each address column first checks Person for null and for an empty Adressen list and
        // writes an empty string in either case, then reads only Adressen[0]. For example, a
        // Person with two addresses exports the street, zip and city of the first. AddressName
        // uses the same test, so a Person without addresses gives no name. Country also falls back
        // to an empty string when that first address has no Country.
        return new[]
        {
            Tuple.Create<string, Func<ts_DataLocation, object>>("StageId", data => data.LocationId),
            Tuple.Create<string, Func<ts_DataLocation, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
            Tuple.Create<string, Func<ts_DataLocation, object>>("Sort", data => data.Sort),
            Tuple.Create<string, Func<ts_DataLocation, object>>("ExternalStageId", data => 0),
            Tuple.Create<string, Func<ts_DataLocation, object>>("Seats", data => data.Plaeze),
            Tuple.Create<string, Func<ts_DataLocation, object>>("AddressName", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Fullname),
            Tuple.Create<string, Func<ts_DataLocation, object>>("Street", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Street),
            Tuple.Create<string, Func<ts_DataLocation, object>>("Zip", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].PostCode),
            Tuple.Create<string, Func<ts_DataLocation, object>>("City", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].City),
            Tuple.Create<string, Func<ts_DataLocation, object>>("Country", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code),
            Tuple.Create<string, Func<ts_DataLocation, object>>("Homepage", data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.HOMEPAGE, false)),
            Tuple.Create<string, Func<ts_DataLocation, object>>("Phone", data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.BUSINESS, true)),
            Tuple.Create<string, Func<ts_DataLocation, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            Tuple.Create<string, Func<ts_DataLocation, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
        };
    }
}
