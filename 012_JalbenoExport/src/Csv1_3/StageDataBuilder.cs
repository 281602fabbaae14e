/*
 * Builds stage export rows from ts_DataLocation records. The address columns come from the first
 * address of the location's linked person, and phone and homepage come from GetCommunicationData.
 */
using System;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Export.Csv1_3;

public partial class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
{
    protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions() =>
    [
        new("StageId", data => data.LocationId),
        new("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
        new("Sort", data => data.Sort),
        new("ExternalStageId", data => 0),
        new("Seats", data => data.Plaeze),
        new("AddressName", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Fullname),
        new("Street", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Street),
        new("Zip", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].PostCode),
        new("City", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].City),
        new("Country", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code),
        new("Homepage", data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.WebAdresse, false)),
        new("Phone", data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Telefon, true)),
        new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
        new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
    ];
}
