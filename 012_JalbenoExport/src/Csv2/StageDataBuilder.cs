/*
 * Turns stage location records into rows of stages.csv and describes that file's columns for the
 * metadata. InitializeFunctions pairs each column name with a function that reads its value from
 * one ts_DataLocation. GetMetaData lists the same columns with their data types and per-culture
 * display names. The two lists are written out separately and share only the FileName and
 * IdentityColumnName constants, so a column added, renamed or removed in one must be changed in
 * the other as well. Address columns are read from the location's person and that person's first
 * address.
 */
using System;
using System.Globalization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2
{
	public class StageDataBuilder : Core.Export.CsvDataBuilder<ts_DataLocation>, ICsvMetaDataProvider
	{
		public const string FileName = "stages.csv";
		/// <summary>
		/// Used as the first column name in InitializeFunctions and as the identity column in
		/// GetMetaData, so both lists keep the same name for the key.
		/// </summary>
		public const string IdentityColumnName = "StageId";

		protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
		{
			// Every address column checks Person for null and Adressen for being empty before
			// reading anything, giving an empty string (or 0 for AddressContactId), so a stage
			// without a contact still yields a full row. Otherwise these columns read only
			// Adressen[0]; for example, a person with two addresses exports only the first one's
			// street, zip and city. AddressName and AddressContactId take the person's name and
			// id, yet are blanked too when the person has no address. Country adds a second check
			// and gives empty text when that address has no Country, else its Code.
			return new Tuple<string, Func<ts_DataLocation, object>>[] {
				new Tuple<string,Func<ts_DataLocation,object>>(IdentityColumnName, data => data.LocationId),
				new Tuple<string,Func<ts_DataLocation,object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
				new Tuple<string,Func<ts_DataLocation,object>>("Sort", data => data.Sort),
				new Tuple<string,Func<ts_DataLocation,object>>("ExternalStageId",delegate(ts_DataLocation data){
                     // ExternalStageId is written as 0 for every stage, while its metadata column
                     // is still typed Int.
                     return 0;
                 }),
				new Tuple<string,Func<ts_DataLocation,object>>("Seats", data => data.Plaeze),
				new Tuple<string,Func<ts_DataLocation,object>>("AddressName", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Fullname),
				new Tuple<string,Func<ts_DataLocation,object>>("Street", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Street),
				new Tuple<string,Func<ts_DataLocation,object>>("CareOf", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Co),
				new Tuple<string,Func<ts_DataLocation,object>>("Zip", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].PostCode),
				new Tuple<string,Func<ts_DataLocation,object>>("City", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].City),
				new Tuple<string,Func<ts_DataLocation,object>>("Country", data => data.Person == null || data.Person.Adressen.Count == 0 ? string.Empty : data.Person.Adressen[0].Country == null ? string.Empty : data.Person.Adressen[0].Country.Code),
				new Tuple<string,Func<ts_DataLocation,object>>("Homepage", data => ExportHelper.GetCommunicationData(data, ts_DataCommunicationType.KomTyp.WWW, false)),
                new Tuple<string,Func<ts_DataLocation,object>>("Phone", data => ExportHelper.GetCommunicationData(data, ts_DataCommunicationType.KomTyp.Phone, true)),
				new Tuple<string,Func<ts_DataLocation,object>>("IsTourPerformanceStage", data => ExportHelper.ConvertBoolToString(data.IsTourPerformanceStage)),
				new Tuple<string,Func<ts_DataLocation,object>>("AddressContactId", data => data.Person == null || data.Person.Adressen.Count == 0 ? 0 : data.Person.PersonId),
                new Tuple<string,Func<ts_DataLocation,object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModifiedOnWholeLocation))
			};
		}

		/// <summary>
		/// Builds the descriptor of stages.csv for the given cultures: each column's type and
		/// localized names, with records displayed by their Name column.
		/// </summary>
		public CsvFile GetMetaData(params CultureInfo[] cultures)
		{
            // ExternalStageId and AddressContactId have no property to take labels from, so their
            // names come from entries in the named resource set. Address columns take labels from
            // the person and address types, and Homepage and Phone from the communication type
            // values. The identity column gets no localized names.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataLocation_C), cultures),
                Columns = new[] {
                    new CsvColumn() {Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn() {Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Name, cultures)},
                    new CsvColumn() {Name = "Sort", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Sort, cultures)},
                    new CsvColumn() {Name = "ExternalStageId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForResourceEntry("Jalbeno.DataClasses.Properties.Resources, TS_DataClasses", "ts_DataStage_ExId", cultures)},
                    new CsvColumn() {Name = "Seats", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.Plaeze, cultures)},
                    new CsvColumn() {Name = "AddressName", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Fullname, cultures)},
                    new CsvColumn() {Name = "Street", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Street, cultures)},
                    new CsvColumn() {Name = "CareOf", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Co, cultures)},
                    new CsvColumn() {Name = "Zip", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.PostCode, cultures)},
                    new CsvColumn() {Name = "City", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.City, cultures)},
                    new CsvColumn() {Name = "Country", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPersonAddress>(a => a.Country, cultures)},
                    new CsvColumn() {Name = "Homepage", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(ts_DataCommunicationType.KomTyp.WWW, cultures)},
                    new CsvColumn() {Name = "Phone", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForEnumValue(ts_DataCommunicationType.KomTyp.Phone, cultures)},
                    new CsvColumn() {Name = "IsTourPerformanceStage", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataLocation>(a => a.IsTourPerformanceStage, cultures)},
                    new CsvColumn() {Name = "AddressContactId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForResourceEntry("Jalbeno.DataClasses.Properties.Resources, TS_DataClasses", "ts_DataStage_AddressContactId", cultures)},
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
		}
	}
}
