/*
 * Turns stage records, read from the location type, into rows of stages.csv and describes that
 * file. InitializeFunctions reads the stage's own fields, and adds contact data from its linked
 * person: the name and address come from the person's first address, and the homepage and phone
 * come through ExportHelper.GetCommunicationData. GetMetaData declares the same columns with types
 * and localized captions. It takes the captions for the address columns from the person and
 * address types rather than from the stage type. Seating plans link to this file through the
 * values of FileName and IdentityColumnName, which SeatingPlansDataBuilder repeats as literal
 * strings.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    // ts_DataLocation|LocationId
    public class StageDataBuilder : CsvDataBuilder<ts_DataLocation>, ICsvMetaDataProvider
    {
        /// <summary>
        /// SeatingPlansDataBuilder names this file with the literal "stages.csv", so a rename here
        /// must be repeated in that relation.
        /// </summary>
        public const string FileName = "stages.csv";
        /// <summary>
        /// Target column of the seating-plan relation. Its values come from LocationId, not from a
        /// field named StageId.
        /// </summary>
        public const string IdentityColumnName = "StageId";

        #region CsvDataBuilder

        /// <summary>
        /// Every address-derived column repeats the same guard: when Person is null or Adressen is
        /// empty, the column gets string.Empty, or 0 for AdressContactId. Otherwise the value comes
        /// from Adressen[0] only. For example, a person with two addresses exports the street, zip
        /// and city of the first one. A person with a full name but no address exports an empty
        /// AddressName, because the guard checks the address count even for the name.
        /// </summary>
        protected override Tuple<string, Func<ts_DataLocation, Object>>[] InitializeFunctions()
        {
            // Country adds a second check. The nested conditional binds as guard ? "" : (Country
            // == null ? "" : Country.Code), so a missing country also yields an empty string
            // instead of dereferencing null. ExternalStageId is written as the constant 0 for
            // every record, and Seats reads Plaeze. AdressContactId yields PersonId only when the
            // address guard passes, so a stage without a usable address shows 0 there. Homepage
            // and Phone pass the whole record to GetCommunicationData with a communication type
            // plus a flag, false for the homepage and true for the phone, and return the result
            // unchanged.
            return new Tuple<string, Func<ts_DataLocation, Object>>[]
                        {
                            new Tuple<string, Func<ts_DataLocation, Object>>(IdentityColumnName, data => data.LocationId),
                            new Tuple<string, Func<ts_DataLocation, Object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                            new Tuple<string, Func<ts_DataLocation, Object>>("Sort", data => data.Sort),
                            new Tuple<string, Func<ts_DataLocation, Object>>("ExternalStageId", data => 0),
                            new Tuple<string, Func<ts_DataLocation, Object>>("Seats", data => data.Plaeze),
                            new Tuple<string, Func<ts_DataLocation, Object>>("AddressName", data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Fullname),
                            new Tuple<string, Func<ts_DataLocation, Object>>("Street", data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].Street),
                            new Tuple<string, Func<ts_DataLocation, Object>>("Zip", data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].PostCode),
                            new Tuple<string, Func<ts_DataLocation, Object>>("City", data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].City),
                            new Tuple<string, Func<ts_DataLocation, Object>>("Country", data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code),
                            new Tuple<string, Func<ts_DataLocation, Object>>("Homepage", data => ExportHelper.GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Homepage, false)),
                            new Tuple<string, Func<ts_DataLocation, Object>>("Phone", data => ExportHelper.GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Telefon, true)),
                            new Tuple<string, Func<ts_DataLocation, Object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                            new Tuple<string, Func<ts_DataLocation, Object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                            new Tuple<string, Func<ts_DataLocation, Object>>("IsTourPerformanceStage", data => ExportHelper.ConvertBoolToString(data.IsTourPerformanceStage)),
                            new Tuple<string, Func<ts_DataLocation, Object>>("CareOf", data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].Co),
                            new Tuple<string, Func<ts_DataLocation, Object>>("AdressContactId", data => (data.Person == null) || (data.Person.Adressen.Count == 0) ? 0 : data.Person.PersonId)
                        };
        }

        #endregion

        /// <summary>
        /// Captions come from several sources. The stage type supplies them for its own fields,
        /// ts_DataPerson for AddressName, and ts_DataPersonAddress for the address parts and
        /// CareOf. Enum values supply them for Homepage and Phone, and named resource entries for
        /// ExternalStageId and AdressContactId.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file caption is taken from ts_DataLocation_C, whereas the column captions come
            // from ts_DataLocation and the person types. DisplayFormat names the Name column.
            var metaData = new CsvFile
                            {
                                Name = FileName,
                                DisplayFormat = "Name",
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataLocation_C), cultures),
                                Columns = new[]
                                        {
                                            new CsvColumn
                                                {
                                                    // The identity column is declared without
                                                    // LocalizedNames, like the identity columns of the
                                                    // other builders.
                                                    Name = IdentityColumnName,
                                                    DataType = CsvDataType.Int
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Name",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Name, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Sort",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Sort, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "ExternalStageId",
                                                    DataType = CsvDataType.Int,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForResourceEntry("Jalbeno.DataClasses.Properties.Resources, TS_DataClasses", "ts_DataStage_ExId", cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Seats",
                                                    DataType = CsvDataType.Int,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Plaeze, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "AddressName",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Fullname, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Street",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Street, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Zip",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.PostCode, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "City",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.City, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Country",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.CountryName, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Homepage",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(ts_DataCommunicationType.KomTyp.Homepage, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Phone",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(ts_DataCommunicationType.KomTyp.Telefon, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "IsTourPerformanceStage",
                                                    DataType = CsvDataType.Boolean,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.IsTourPerformanceStage, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "CareOf",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Co, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "AdressContactId",
                                                    DataType = CsvDataType.Int,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForResourceEntry("Jalbeno.DataClasses.Properties.Resources, TS_DataClasses", "ts_DataStage_AddressContactId", cultures)
                                                },
                                            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                                        }
                            };
            // Each call returns a new CsvFile, so captions always reflect the cultures passed to
            // that call.
            return metaData;
        }
    }
}
