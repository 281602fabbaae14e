/*
 * Turns each ts_DataLocation into a fourteen-column CSV row describing a stage. The row holds the
 * id, name and sort, a fixed external id, the seat count, a postal address taken from the linked
 * person, and two communication values. Address columns read only the first entry of
 * Person.Adressen. The homepage and phone values both come from GetCommunicationData, called with
 * different types and flags.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Export.Csv1_4
{
    public partial class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
    {
        /// <summary>
        /// ExternalStageId is the constant 0 for every location, and Seats reads Plaeze.
        /// </summary>
        override protected Tuple<String, Func<ts_DataLocation, Object>>[] InitializeFunctions()
        {
            // Each address selector repeats the guard Person == null or Adressen.Count == 0 and
            // falls back to String.Empty, so Adressen[0] is indexed only when an address exists.
            // AddressName uses the same guard, so a location whose person has a Fullname but zero
            // addresses still exports an empty AddressName. Country adds a null check on
            // Adressen[0].Country before reading Code. Homepage passes KomTyp.WebSite with false,
            // and Phone passes KomTyp.Fon with true.
            return new[]
            {
                // S01
                new Tuple<String, Func<ts_DataLocation, object>>("StageId", 
                    data => data.LocationId),                

                // S02
                new Tuple<String, Func<ts_DataLocation, object>>("Name",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),

                // S03
                new Tuple<String, Func<ts_DataLocation, object>>("Sort",
                    data => data.Sort),

                // S04
                new Tuple<String, Func<ts_DataLocation, object>>("ExternalStageId",
                    data => 0),

                // S05
                new Tuple<String, Func<ts_DataLocation, object>>("Seats", 
                    data => data.Plaeze),

                // S06
                new Tuple<String, Func<ts_DataLocation, object>>("AddressName",
                    data => data.Person == null || data.Person.Adressen.Count == 0 ? 
                    String.Empty : data.Person.Fullname),

                // S07
                new Tuple<String, Func<ts_DataLocation, object>>("Street",
                    data => data.Person == null || data.Person.Adressen.Count == 0 ? 
                    String.Empty : data.Person.Adressen[0].Street),

                // S08
                new Tuple<String, Func<ts_DataLocation, object>>("Zip",
                    data => data.Person == null || data.Person.Adressen.Count == 0 ? 
                    String.Empty : data.Person.Adressen[0].PostCode),

                // S09
                new Tuple<String, Func<ts_DataLocation, object>>("City",
                    data => data.Person == null || data.Person.Adressen.Count == 0 ? 
                    String.Empty : data.Person.Adressen[0].City),

                // S010
                new Tuple<String, Func<ts_DataLocation, object>>("Country",
                    data => data.Person == null || data.Person.Adressen.Count == 0 || data.Person.Adressen[0].Country == null ? 
                    String.Empty : data.Person.Adressen[0].Country.Code),

                // S011
                new Tuple<String, Func<ts_DataLocation, object>>("Homepage",
                    (data) => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.WebSite, false)),

                // S012
                new Tuple<String, Func<ts_DataLocation, object>>("Phone",
                    (data) => GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Fon, true)),

                // S013
                new Tuple<String, Func<ts_DataLocation, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),

                // S014
                new Tuple<String, Func<ts_DataLocation, object>>("LastModifiedBy",
                    data => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }

}
