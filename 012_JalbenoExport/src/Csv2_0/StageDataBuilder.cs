/*
 * Turns stage locations into the rows of stages.csv and describes that file's columns for metadata
 * consumers. InitializeFunctions pairs each column name with a function that computes the cell
 * from one ts_DataLocation. GetMetaData returns a CsvFile with sixteen column entries: the first
 * fifteen match the row functions' names and order, and the last comes from
 * ExportHelper.CreateLastModifiedOnCsvColumn. Both methods use the FileName and IdentityColumnName
 * constants, so the file name and key column name are written in one place only. The class
 * declares no fields, so each cell depends only on the record passed in, and the metadata depends
 * only on the requested cultures.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Builds the stages.csv.
    /// </summary>
    public class StageDataBuilder : CsvDataBuilder<ts_DataLocation>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the file.
        /// </summary>
        public const string FileName = "stages.csv";

        /// <summary>
        /// The name of the identity column.
        /// </summary>
        public const string IdentityColumnName = "StageId";

        /// <inheritdoc />
        protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
        {
            // Address columns come from the linked person's first address. When Person is null or
            // Adressen is empty, AddressName, Street, CareOf, Zip, City and Country become an
            // empty string and AddressContactId becomes 0, so a person with no address adds
            // neither its name nor its id. For example, a location whose person has two addresses
            // exports only Adressen[0]. A null Country on that address gives an empty Country
            // cell; otherwise the cell holds its Code. ExternalStageId is written as 0 for every
            // row, Name passes through ConvertLineBreaks, and LastModifiedOn is taken from
            // LastModifiedOnWholeLocation.
            return new[]
            {
                new Tuple<string, Func<ts_DataLocation, object>>(IdentityColumnName,
                    data => data.LocationId),
                new Tuple<string, Func<ts_DataLocation, object>>("Name",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataLocation, object>>("Sort",
                    data => data.Sort),
                new Tuple<string, Func<ts_DataLocation, object>>("ExternalStageId",
                    data => 0),
                new Tuple<string, Func<ts_DataLocation, object>>("Seats",
                    data => data.Plaeze),
                new Tuple<string, Func<ts_DataLocation, object>>("AddressName",
                    data =>
                        data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Fullname),
                new Tuple<string, Func<ts_DataLocation, object>>("Street",
                    data => data.Person == null || data.Person.Adressen.Count == 0
                        ? string.Empty
                        : data.Person.Adressen[0].Street),
                new Tuple<string, Func<ts_DataLocation, object>>("CareOf",
                    data => data.Person == null || data.Person.Adressen.Count == 0
                        ? string.Empty
                        : data.Person.Adressen[0].Co),
                new Tuple<string, Func<ts_DataLocation, object>>("Zip",
                    data => data.Person == null || data.Person.Adressen.Count == 0
                        ? string.Empty
                        : data.Person.Adressen[0].PostCode),
                new Tuple<string, Func<ts_DataLocation, object>>("City",
                    data => data.Person == null || data.Person.Adressen.Count == 0
                        ? string.Empty
                        : data.Person.Adressen[0].City),
                new Tuple<string, Func<ts_DataLocation, object>>("Country",
                    data => data.Person == null || data.Person.Adressen.Count == 0
                        ? string.Empty
                        : data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code),
                new Tuple<string, Func<ts_DataLocation, object>>("Homepage",
                    data => ExportHelper.GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Website, false)),
                new Tuple<string, Func<ts_DataLocation, object>>("Phone",
                    data => ExportHelper.GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Telefon1, true)),
                new Tuple<string, Func<ts_DataLocation, object>>("IsTourPerformanceStage",
                    data => ExportHelper.ConvertBoolToString(data.IsTourPerformanceStage)),
                new Tuple<string, Func<ts_DataLocation, object>>("AddressContactId",
                    data => data.Person == null || data.Person.Adressen.Count == 0
                        ? 0
                        : data.Person.PersonId),
                new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModifiedOnWholeLocation)),
            };
        }

        /// <inheritdoc />
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat points at the Name column, and the file caption comes from the type
            // ts_DataLocation_C, not from ts_DataLocation. Most column captions are read from the
            // properties that feed the row functions, including ts_DataPerson.Fullname and the
            // ts_DataPersonAddress members for the address columns. The Homepage and Phone
            // captions come from the same KomTyp enum values that are passed to
            // GetCommunicationData. ExternalStageId and AddressContactId have no matching
            // property, so their captions come from named entries of a resource type given by its
            // assembly-qualified name.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataLocation_C), cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // The key column is the only one here without LocalizedNames; it is typed
                        // Int and carries LocationId from the first row function. Seats (filled
                        // from Plaeze), ExternalStageId and AddressContactId are also Int, whereas
                        // Sort is declared String.
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Name,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Sort",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Sort,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "ExternalStageId",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForResourceEntry(
                                "Jalbeno.DataClasses.Properties.Resources, TS_DataClasses",
                                "ts_DataStage_ExId",
                                cultures),
                    },
                    new CsvColumn
                    {
                        Name = "Seats",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Plaeze,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "AddressName",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Fullname,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Street",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Street,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "CareOf",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Co,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Zip",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.PostCode,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "City",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.City,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Country",
                        DataType = CsvDataType.String,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(
                                a => a.Country, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Homepage",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(
                            ts_DataCommunicationType.KomTyp.Website, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Phone",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(
                            ts_DataCommunicationType.KomTyp.Telefon1, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "IsTourPerformanceStage",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(
                                a => a.IsTourPerformanceStage,
                                cultures)
                    },
                    new CsvColumn
                    {
                        Name = "AddressContactId",
                        DataType = CsvDataType.Int,
                        LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForResourceEntry(
                                "Jalbeno.DataClasses.Properties.Resources, TS_DataClasses",
                                "ts_DataStage_AddressContactId",
                                cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
        }
    }
}
