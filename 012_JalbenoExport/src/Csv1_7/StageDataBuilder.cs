/*
 * Turns each ts_DataLocation record into fourteen export values for the CsvDataBuilder base. They
 * are the location id, name, sort, a fixed external id, seat count, a five-value address block,
 * two communication values, and the last-change date and user. The address values come from the
 * location's Person and the first entry in its Adressen. The homepage and phone values come from
 * GetCommunicationData.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using System;

public partial class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
{
    protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
    {
        // Each address lambda returns an empty string when Person is null or Adressen is empty, so
        // Adressen[0] is only read from a non-empty list. Otherwise AddressName is the person's
        // Fullname, and Street, Zip and City come from Adressen[0]. Country adds a second check:
        // it returns an empty string when that address has no Country, else its Code.
        // "ExternalStageId" is the constant 0 for every location. GetCommunicationData receives
        // INTERNET with false for "Homepage" and TELEFON with true for "Phone".
        return new Tuple<string, Func<ts_DataLocation, object>>[]
        {
            new Tuple<string, Func<ts_DataLocation, object>>(
                "StageId",
                data => data.LocationId),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "Name",
                data => ExportHelper.ConvertLineBreaks(data.Name)),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "Sort",
                data => data.Sort),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "ExternalStageId",
                data => 0),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "Seats",
                data => data.Plaeze),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "AddressName",
                data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Fullname),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "Street",
                data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].Street),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "Zip",
                data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].PostCode),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "City",
                data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].City),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "Country",
                data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : (data.Person.Adressen[0].Country == null) ? string.Empty : data.Person.Adressen[0].Country.Code),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "Homepage",
                data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.INTERNET, false)),
            new Tuple<string, Func<ts_DataLocation, object>>(
                "Phone",
                data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.TELEFON, true)),
            new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
            ,
            new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
            ,
        };
    }
}
