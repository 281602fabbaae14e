/*
 * Maps ts_DataLocation records to fourteen export values for CsvDataBuilder, combining the
 * location's own fields with address data from its linked Person and communication data from
 * GetCommunicationData. The address fields are guarded so that a null person or an empty address
 * list yields empty strings instead of an exception, and only the first address is read.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    public partial class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
    {
        /// <summary>
        /// Each address selector repeats the same check and relies on || short-circuiting, so
        /// Adressen[0] is indexed only when Person is set and the list has an entry. For example, a
        /// person with no addresses yields an empty AddressName as well as empty Street, Zip, City
        /// and Country, even though Fullname exists. Country adds a null check on the address's
        /// Country before reading Code.
        /// </summary>
        protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
        {
            // Size 14 must equal the initializer count. ExternalStageId is the constant 0 for
            // every record, and Seats reads Plaeze. Homepage passes KomTyp.Web with false and
            // Phone passes KomTyp.Phone with true.
            return new Tuple<string, Func<ts_DataLocation, object>>[14]
            {
                new Tuple<string, Func<ts_DataLocation, object>>("StageId", data => data.LocationId),
                new Tuple<string, Func<ts_DataLocation, object>>("Name", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataLocation, object>>("Sort", data => data.Sort),
                new Tuple<string, Func<ts_DataLocation, object>>("ExternalStageId", data => 0),
                new Tuple<string, Func<ts_DataLocation, object>>("Seats", data => data.Plaeze),
                new Tuple<string, Func<ts_DataLocation, object>>("AddressName", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Fullname),
                new Tuple<string, Func<ts_DataLocation, object>>("Street", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Street),
                new Tuple<string, Func<ts_DataLocation, object>>("Zip", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].PostCode),
                new Tuple<string, Func<ts_DataLocation, object>>("City", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].City),
                new Tuple<string, Func<ts_DataLocation, object>>("Country", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : (data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code)),
                new Tuple<string, Func<ts_DataLocation, object>>("Homepage", data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Web, false)),
                new Tuple<string, Func<ts_DataLocation, object>>("Phone", data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Phone, true)),
                new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedBy", data => data.UserModified.GetUserName())
            };
        }
    }
}
