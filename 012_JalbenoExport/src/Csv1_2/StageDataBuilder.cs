/*
 * Builds the CSV row for a stage from a ts_DataLocation, combining the location's own fields with
 * address data from its linked Person. It also adds communication entries looked up through
 * GetCommunicationData, a member of this partial class. The columns are returned as header and
 * selector pairs to the CsvDataBuilder base. Of the text columns, only Name goes through
 * ExportHelper.ConvertLineBreaks, and the audit columns use the shared date and user helpers.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    ///     Builds a CSV import file for stage data.
    /// </summary>
    public partial class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
        {
            // ExternalStageId is always written as 0, and Seats reads Plaeze. Each address column,
            // including AddressName from Fullname, is filled only when Person is set and Adressen
            // has at least one entry; otherwise it is an empty string. When filled, the street,
            // zip, city and country columns always read the first entry, Adressen[0]. Country adds
            // one more check: a null Country gives an empty string, and otherwise its Code is
            // used. Homepage and Phone pass the HomePage and PhoneHome types with the flags false
            // and true, whose effect is decided inside GetCommunicationData.
            return
                new[]
                {
                    new Tuple<string, Func<ts_DataLocation, object>>("StageId", data => data.LocationId),
                    new Tuple<string, Func<ts_DataLocation, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataLocation, object>>("Sort", data => data.Sort),
                    new Tuple<string, Func<ts_DataLocation, object>>("ExternalStageId", data => 0),
                    new Tuple<string, Func<ts_DataLocation, object>>("Seats", data => data.Plaeze),
                    new Tuple<string, Func<ts_DataLocation, object>>("AddressName", data => data.Person != null && data.Person.Adressen.Count != 0 ? data.Person.Fullname : string.Empty),
                    new Tuple<string, Func<ts_DataLocation, object>>("Street", data => data.Person != null && data.Person.Adressen.Count != 0 ? data.Person.Adressen[0].Street : string.Empty),
                    new Tuple<string, Func<ts_DataLocation, object>>("Zip", data => data.Person != null && data.Person.Adressen.Count != 0 ? data.Person.Adressen[0].PostCode : string.Empty),
                    new Tuple<string, Func<ts_DataLocation, object>>("City", data => data.Person != null && data.Person.Adressen.Count != 0 ? data.Person.Adressen[0].City : string.Empty),
                    new Tuple<string, Func<ts_DataLocation, object>>("Country", data => data.Person != null && 
                        data.Person.Adressen.Count != 0 ? (data.Person.Adressen[0].Country != null ? data.Person.Adressen[0].Country.Code : string.Empty) : string.Empty),
                    new Tuple<string, Func<ts_DataLocation, object>>("Homepage", data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.HomePage, false)),
                    new Tuple<string, Func<ts_DataLocation, object>>("Phone", data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.PhoneHome, true)),
                    new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                    new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
                };
        }

        #endregion
    }
}
