/*
 * Turns stage locations (ts_DataLocation) into rows of stages.csv and describes that file to users
 * of the export metadata. InitializeFunctions pairs each column name with a lambda that reads or
 * derives its value from one location. GetMetaData builds a CsvFile that lists the same column
 * names with data types and per-culture display names. The two constants give the file name and
 * the key column name one spelling in both places. Every address-related column reads the first
 * address of the location's linked Person, and falls back to empty text when there is no person or
 * no address.
 */
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_9
{
    /// <summary>
    /// Supplies both halves of the stages export: row values through the CsvDataBuilder override,
    /// and column descriptions through ICsvMetaDataProvider. A column added to one half needs an
    /// entry with the same name in the other.
    /// </summary>
    public class StageDataBuilder : CsvDataBuilder<ts_DataLocation>, ICsvMetaDataProvider
    {
        /// <summary>
        /// File name reported by GetMetaData. Metadata relations refer to files by this literal
        /// text, as TicketPricesDataBuilder does for seasons.csv.
        /// </summary>
        public const string FileName = "stages.csv";
        /// <summary>
        /// Used as the first row column and as the first metadata column, so the key column is
        /// spelled the same way in both.
        /// </summary>
        public const string IdentityColumnName = "StageId";        

        /// <summary>
        /// Each tuple holds a column name and a function that is evaluated for each location, in
        /// array order. Example: a location whose Person is set but whose Adressen list is empty
        /// yields empty text for AddressName, Street, Zip, City, Country and CareOf, even when
        /// Fullname is set, because each of these lambdas tests the address count before it reads
        /// Person. With two addresses, only Adressen[0] is read. Country yields the country Code,
        /// or empty text when that address has no Country. ExternalStageId is the constant 0 for
        /// every location.
        /// </summary>
        protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
        {
            // Name passes through ConvertLineBreaks before it becomes a cell value. Homepage and
            // Phone come from ExportHelper.GetCommunicationData with the web site and telephone
            // communication types. The modification date and user are formatted by the same
            // helpers that the subscription and ticket price builders use.
            return new[]
                {
                    new Tuple<string, Func<ts_DataLocation, object>>(IdentityColumnName, data => data.LocationId),
                    new Tuple<string, Func<ts_DataLocation, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataLocation, object>>("Sort", data => data.Sort),
                    new Tuple<string, Func<ts_DataLocation, object>>("ExternalStageId", data => 0),
                    new Tuple<string, Func<ts_DataLocation, object>>("Seats", data => data.Plaeze),
                    new Tuple<string, Func<ts_DataLocation, object>>("AddressName",data => (data.Person == null || data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Fullname),
                    new Tuple<string, Func<ts_DataLocation, object>>("Street",data => (data.Person == null || data.Person.Adressen.Count == 0)? string.Empty : data.Person.Adressen[0].Street),
                    new Tuple<string, Func<ts_DataLocation, object>>("Zip",data => (data.Person == null || data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].PostCode),
                    new Tuple<string, Func<ts_DataLocation, object>>("City", data => (data.Person == null || data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].City),
                    new Tuple<string, Func<ts_DataLocation, object>>("Country",data => (data.Person == null || data.Person.Adressen.Count == 0) ? string.Empty : data.Person.Adressen[0].Country != null ? data.Person.Adressen[0].Country.Code : string.Empty),
                    new Tuple<string, Func<ts_DataLocation, object>>("Homepage", data => ExportHelper.GetCommunicationData(data, ts_DataCommunicationType.KomTyp.GV_WebSite,false)),
                    new Tuple<string, Func<ts_DataLocation, object>>("Phone", data => ExportHelper.GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Telefon, true)),
                    new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                    new Tuple<string, Func<ts_DataLocation, object>>("IsTourPerformanceStage", data => ExportHelper.ConvertBoolToString(data.IsTourPerformanceStage)),
					new Tuple<string, Func<ts_DataLocation, object>>("CareOf",data => (data.Person == null || data.Person.Adressen.Count == 0)? string.Empty : data.Person.Adressen[0].Co)
                };
        }

        /// <summary>
        /// Builds a new description of stages.csv on each call. The cultures argument is passed
        /// unchanged to every ExportHelper call that produces display names, so the caller alone
        /// decides which languages appear.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the Name column, which is filled from
            // ConvertLineBreaks(data.Name). The file's own display names come from
            // ts_DataLocation_C. The address columns borrow the localized names of ts_DataPerson
            // and ts_DataPersonAddress properties, because their values come from the linked
            // person and not from the location itself. ExternalStageId has no property to borrow
            // from, so its names come from a resource entry looked up by a type-and-assembly
            // string and a key.
            var csvFile = new CsvFile
                {
                    Name = FileName,
                    DisplayFormat = "Name",
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataLocation_C), cultures),
                    Columns = new[]
                        {
                            new CsvColumn
                                {
                                    // The key column carries only a name and the Int type, with no
                                    // localized names. The two modification columns at the end of
                                    // the array come ready-made from ExportHelper.
                                    Name = IdentityColumnName,
                                    DataType = CsvDataType.Int
                                },
                            new CsvColumn
                                {
                                    Name = "Name",
                                    DataType = CsvDataType.String,
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Name, cultures),
                                },
                                new CsvColumn
                                    {
                                    Name = "Sort",
                                    DataType = CsvDataType.String,
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Sort, cultures),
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
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Plaeze, cultures),
                                },
                            new CsvColumn
                            {
                                Name = "AddressName",
                                DataType = CsvDataType.String,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Fullname, cultures),
                            },
                            new CsvColumn
                                {
                                    Name = "Street",
                                    DataType = CsvDataType.String,
                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Street, cultures),
                                },
                                new CsvColumn
                                    {
                                        Name = "Zip",
                                        DataType = CsvDataType.String,
                                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.PostCode, cultures),
                                    },
                                new CsvColumn
                                    {
                                        Name = "City",
                                        DataType = CsvDataType.String,
                                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.City, cultures),
                                    },
                                new CsvColumn
                                    {
                                        Name = "Country",
                                        DataType = CsvDataType.String,
                                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.CountryName, cultures),
                                    },
                                new CsvColumn
                                    {
                                        Name = "Homepage",
                                        DataType = CsvDataType.String,
                                        LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(ts_DataCommunicationType.KomTyp.GV_WebSite, cultures)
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
                                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.IsTourPerformanceStage, cultures),
                                    },
                                new CsvColumn
                                    {
                                        Name = "CareOf",
                                        DataType = CsvDataType.String,
                                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Co, cultures),
                                    },
                            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
										ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                        }
                };
            
            // Nothing is cached, so each call rebuilds every localized name for the cultures
            // passed in.
            return csvFile;
        }
    }
}
