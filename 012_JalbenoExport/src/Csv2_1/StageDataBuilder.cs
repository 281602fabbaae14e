/*
 * Turns location records into rows of a stage CSV file and describes that file's layout.
 * InitializeFunctions pairs each output column name with a lambda that pulls one value from a
 * ts_DataLocation. GetMetaData builds a CsvFile that declares the same column names, in the same
 * order, each with a data type and localized captions. The address columns read the location's
 * Person and only its first address, and fall back to empty text or 0 when there is no person or
 * no address. Both methods name the identity column through the shared IdentityColumnName
 * constant.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using System.Globalization;

namespace Jalbeno.Export.Csv2_1
{
    /// <summary>
    /// The CsvDataBuilder base, typed on ts_DataLocation, receives the row extraction, and
    /// ICsvMetaDataProvider exposes the file description. The two lists are kept in step by hand.
    /// Adding, renaming or reordering a column in one method without the other makes the exported
    /// data and its declared layout disagree.
    /// </summary>
    public class StageDataBuilder : CsvDataBuilder<ts_DataLocation>, ICsvMetaDataProvider
    {
        /// <summary>
        /// GetMetaData uses this as the Name of the CsvFile it returns.
        /// </summary>
        public const string FileName = "stages.csv";
        /// <summary>
        /// This column carries LocationId and comes first in both the extraction table and the
        /// metadata. In the metadata it is declared Int and gets no localized names.
        /// </summary>
        public const string IdentityColumnName = "StageId";

        /// <summary>
        /// Builds the ordered column table: each Tuple holds the CSV column name as Item1 and, as
        /// Item2, a function turning one location into that column's cell value. Every call creates
        /// a new array and new lambdas. The lambdas return object, so ids, counts, text and dates
        /// fit the same signature.
        /// </summary>
        protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
        {
            // Entry order here is column order. ExternalStageId is the constant 0 for every
            // location, and Name passes through ConvertLineBreaks. IsTourPerformanceStage goes
            // through ConvertBoolToString. LastModifiedOn is read from
            // LastModifiedOnWholeLocation. Homepage and Phone both use GetCommunicationData, with
            // the EmailInternet and Phone types and the flags false and true respectively.
            return new[]
                {
                    // IdentityProvider
                    new Tuple<string, Func<ts_DataLocation, object>>(IdentityColumnName, data => data.LocationId),

                    // Name
                    new Tuple<string, Func<ts_DataLocation, object>>("Name", data => data.Name.ConvertLineBreaks()),

                    // Sort
                    new Tuple<string, Func<ts_DataLocation, object>>("Sort", data => data.Sort),

                    // ExternalStageId
                    new Tuple<string, Func<ts_DataLocation, object>>("ExternalStageId", data => 0),

                    // Plaeze
                    new Tuple<string, Func<ts_DataLocation, object>>("Seats", data => data.Plaeze),

                    // Address
                    new Tuple<string, Func<ts_DataLocation, object>>("AddressName", data =>
                                                                                    {
                                                                                        // The guard checks the address list as well as the
                                                                                        // person, even though Fullname is not read from an
                                                                                        // address. Example: Person is set but Adressen.Count
                                                                                        // is 0, so AddressName is string.Empty rather than
                                                                                        // the person's name.
                                                                                        return data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Fullname;
                                                                                    }),
                    new Tuple<string, Func<ts_DataLocation, object>>("Street", data =>
                                                                               {
                                                                                   // This uses the same guard as AddressName. With
                                                                                   // several addresses only Adressen[0] is exported, so
                                                                                   // the list's order decides which street appears;
                                                                                   // given two addresses, the first one's Street is
                                                                                   // written.
                                                                                   return data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Street;
                                                                               }),
                    new Tuple<string, Func<ts_DataLocation, object>>("CareOf", data =>
                                                                               {
                                                                                   // This takes Co from the first address, or empty
                                                                                   // text under the same no-person/no-address guard.
                                                                                   return data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Co;
                                                                               }),
                    new Tuple<string, Func<ts_DataLocation, object>>("Zip", data =>
                                                                            {
                                                                                // This takes PostCode from the first address. The
                                                                                // fallback is string.Empty, in line with the String
                                                                                // type the metadata declares for Zip.
                                                                                return data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].PostCode;
                                                                            }),

                    new Tuple<string, Func<ts_DataLocation, object>>("City", data =>
                                                                             {
                                                                                 // This takes City from the first address, with the
                                                                                 // same guard and empty-text fallback.
                                                                                 return data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].City;
                                                                             }),

                    new Tuple<string, Func<ts_DataLocation, object>>("Country", data =>
                                                                                {
                                                                                    // There are two levels of fallback. A missing person
                                                                                    // or address list gives empty text, and a first
                                                                                    // address whose Country is null also gives empty
                                                                                    // text. Otherwise the country's Code is exported,
                                                                                    // not the Country object itself.
                                                                                    return data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code;
                                                                                }),

                    // Homepage
                    new Tuple<string, Func<ts_DataLocation, object>>("Homepage", data => data.GetCommunicationData(ts_DataCommunicationType.KomTyp.EmailInternet, false)),

                    // Phone
                    new Tuple<string, Func<ts_DataLocation, object>>("Phone", data => data.GetCommunicationData(ts_DataCommunicationType.KomTyp.Phone, true)),

                    // Tour Production
                    new Tuple<string, Func<ts_DataLocation, object>>("IsTourPerformanceStage", data => data.IsTourPerformanceStage.ConvertBoolToString()),

                    // AddressContactId
                    new Tuple<string, Func<ts_DataLocation, object>>("AddressContactId", data =>
                                                                                        {
                                                                                            // Unlike the text columns, this one falls back to
                                                                                            // the number 0, in line with the Int type declared
                                                                                            // for AddressContactId. Because the guard also
                                                                                            // checks the address list, a person with PersonId 17
                                                                                            // but no addresses still yields 0, in step with the
                                                                                            // empty address fields.
                                                                                            return data.Person == null || data.Person.Adressen.Count == 0 ? 0 : data.Person.PersonId;
                                                                                        }),

                    // LastModifiedOn
                    new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedOn", data => data.LastModifiedOnWholeLocation.GetInvariantLongDate())
                };
        }

        /// <summary>
        /// Erstellt die Metadaten für den Location-Export nach CSV.
        /// </summary>
        /// <param name="cultures">Culture-Informationen.</param>
        /// <returns>Metadaten-Objekt.</returns>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Entity
            var csvFile = new CsvFile
                              {
                                  Name = FileName,
                                  DisplayFormat = "Name",
                                  LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataLocation_C), cultures)
                              };

            // Columns
            csvFile.Columns = new[]
                                  {
                                      new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                                      new CsvColumn { Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataLocation a) => a.Name, cultures) },
                                      new CsvColumn { Name = "Sort", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataLocation a) => a.Sort, cultures) },
                                      new CsvColumn { Name = "ExternalStageId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForResourceEntry("Jalbeno.DataClasses.Properties.Resources, TS_DataClasses", "ts_DataStage_ExId", cultures) },
                                      new CsvColumn { Name = "Seats", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataLocation a) => a.Plaeze, cultures) },

                                      new CsvColumn { Name = "AddressName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataPerson a) => a.Fullname, cultures) },
                                      new CsvColumn { Name = "Street", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataPersonAddress a) => a.Street, cultures) },
                                      new CsvColumn { Name = "CareOf", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataPersonAddress a) => a.Co, cultures) },
                                      new CsvColumn { Name = "Zip", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataPersonAddress a) => a.PostCode, cultures) },
                                      new CsvColumn { Name = "City", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataPersonAddress a) => a.City, cultures) },
                                      new CsvColumn { Name = "Country", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataPersonAddress a) => a.Country, cultures) },

                                      new CsvColumn
                                      {
                                          Name = "Homepage",
                                          DataType = CsvDataType.String,
                                          LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(ts_DataCommunicationType.KomTyp.EmailInternet, cultures)
                                      },
                                      new CsvColumn
                                      {
                                          Name = "Phone",
                                          DataType = CsvDataType.String,
                                          LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(ts_DataCommunicationType.KomTyp.Phone, cultures)
                                      },
                                      new CsvColumn
                                      {
                                          Name = "IsTourPerformanceStage",
                                          DataType = CsvDataType.Boolean,
                                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataLocation a) => a.IsTourPerformanceStage, cultures)
                                      },
                                      new CsvColumn
                                      {
                                          Name = "AddressContactId",
                                          DataType = CsvDataType.Int,
                                          LocalizedNames = ExportHelper.CreateLocalizedNamesForResourceEntry("Jalbeno.DataClasses.Properties.Resources, TS_DataClasses", "ts_DataStage_AddressContactId", cultures)
                                      },
                                      ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                  };

            // The metadata columns follow the extraction order above, and the identity column has
            // no localized names. ExternalStageId and AddressContactId take captions from resource
            // entries. The address columns take theirs from ts_DataPerson and ts_DataPersonAddress
            // properties, and Homepage and Phone take theirs from enum values. The final column
            // comes from ExportHelper.CreateLastModifiedOnCsvColumn. DisplayFormat refers to the
            // "Name" column, and a new CsvFile is built on every call.
            return csvFile;
        }
    }
}
