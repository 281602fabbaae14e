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
        /// The address columns come from the first entry of the stage person's address list. A
        /// missing person or an empty list gives empty strings instead of an exception.
        /// </summary>
        protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
        {
            // "ExternalStageId" is always written as 0. A null Country yields an empty string, and
            // the address name is only written when at least one address exists. Homepage and
            // Phone use GetCommunicationData, which is defined in another part of this partial
            // class, with a different flag per type.
            return new Tuple<string, Func<ts_DataLocation, object>>[14]
            {
                new Tuple<string, Func<ts_DataLocation, object>>("StageId", (Func<ts_DataLocation, object>) (data => data.LocationId)),
                new Tuple<string, Func<ts_DataLocation, object>>("Name", (Func<ts_DataLocation, object>) (data => data.Name.ConvertLineBreaks())),
                new Tuple<string, Func<ts_DataLocation, object>>("Sort", (Func<ts_DataLocation, object>) (data => data.Sort)),
                new Tuple<string, Func<ts_DataLocation, object>>("ExternalStageId", (Func<ts_DataLocation, object>) (data => 0)),
                new Tuple<string, Func<ts_DataLocation, object>>("Seats", (Func<ts_DataLocation, object>) (data => data.Plaeze)),
                new Tuple<string, Func<ts_DataLocation, object>>("AddressName", (Func<ts_DataLocation, object>) (data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Fullname)),
                new Tuple<string, Func<ts_DataLocation, object>>("Street", (Func<ts_DataLocation, object>) (data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Street)),
                new Tuple<string, Func<ts_DataLocation, object>>("Zip", (Func<ts_DataLocation, object>) (data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].PostCode)),
                new Tuple<string, Func<ts_DataLocation, object>>("City", (Func<ts_DataLocation, object>) (data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].City)),
                new Tuple<string, Func<ts_DataLocation, object>>("Country", (Func<ts_DataLocation, object>) (data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : (data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code))),
                new Tuple<string, Func<ts_DataLocation, object>>("Homepage", (Func<ts_DataLocation, object>) (data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Web, false))),
                new Tuple<string, Func<ts_DataLocation, object>>("Phone", (Func<ts_DataLocation, object>) (data => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Phone, true))),
                new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedOn", (Func<ts_DataLocation, object>) (data => data.LastModified.GetInvariantLongDate())),
                new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedBy", (Func<ts_DataLocation, object>) (data => data.UserModified.GetUserName()))
            };
        }
    }
}
