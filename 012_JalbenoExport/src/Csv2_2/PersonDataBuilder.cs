/*
 * Exports person records as persons.csv and supplies the matching file description.
 * InitializeFunctions maps eleven columns to selectors on ts_DataPerson. Two of them read the
 * Biography and BiographyEnglish entries through GetPersonKnownField instead of plain properties.
 * The LastModifiedOn value comes from LastModifiedOnWholePerson, which folds the timestamps of
 * those two biography fields into the person's own timestamp. GetMetaData declares the same column
 * names with types and captions and relates PrimaryContactCategoryId to contactcategories.csv.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using System;
using System.Globalization;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;
using Jalbeno.Core.Export;

namespace Jalbeno.Export.Csv2_2
{
    public class PersonDataBuilder : CsvDataBuilder<ts_DataPerson>, ICsvMetaDataProvider
    {
        public const string FileName = "persons.csv";
        public const string IdentityColumnName = "PersonId";

        #region Columns
        protected override Tuple<String, Func<ts_DataPerson, Object>>[] InitializeFunctions()
        {
            return new Tuple<String, Func<ts_DataPerson, Object>>[]
            {
                new (IdentityColumnName, data => data.PersonId),
                new ("AcademicTitle", data => ExportHelper.ConvertLineBreaks(data.Title)),
                new ("LastName", data => ExportHelper.ConvertLineBreaks(data.LastName)),
                new ("FirstName", data => ExportHelper.ConvertLineBreaks(data.FirstName)),
                new ("FirstNameInitials", data => ExportHelper.ConvertLineBreaks(data.FirstNameCode)),
                new ("PrimaryContactCategoryId", data => data.ContactCategoryId),
                new ("Gender", data => data.Sex),
                new ("Biography", data => ExportHelper.ConvertLineBreaksByFieldType(data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.Biography))),
                new ("EnglishBiography", data => ExportHelper.ConvertLineBreaksByFieldType(data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.BiographyEnglish))),
                new ("IsInactive", data => ExportHelper.ConvertBoolToString(data.IsInactive)),
                new ("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(LastModifiedOnWholePerson(data))),
            };
        }

        /// <summary>
        /// Returns the latest of the person-level timestamp and the two biography fields'
        /// timestamps. Example: a base of 10:00, Biography at 11:00 and BiographyEnglish at 09:30
        /// gives 11:00. If both fields are null, the base value is returned unchanged.
        /// </summary>
        public DateTime LastModifiedOnWholePerson(ts_DataPerson person)
        {
            // LastModifiedOnWholePerson is nullable. When it has no value, the record's own
            // LastModified is used as the starting point.
            DateTime modified = person.LastModifiedOnWholePerson ?? person.LastModified;
            // A missing field is skipped. A field replaces the result only when it is strictly
            // later, so an equal time keeps the value already held.
            ts_DataPersonFieldData field = person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.Biography);
            if (field != null && field.LastModified > modified)
            {
                modified = field.LastModified;
            }

            // The same variable is reused for the English biography. Its comparison is against the
            // possibly raised value, so swapping the two checks would not change the result.
            field = person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.BiographyEnglish);
            if (field != null && field.LastModified > modified)
            {
                modified = field.LastModified;
            }

            return modified;
        }
        #endregion

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var file = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[LastName] [FirstName]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(p => p.PersonId, cultures),
                Columns = new CsvColumn[]
                {
                    new() { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new()
                    {
                        Name = "AcademicTitle" ,
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Title, cultures)
                    },

                    new()
                    {
                        Name = "LastName",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.LastName, cultures)
                    },
                    new()
                    {
                        Name = "FirstName",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstName, cultures)
                    },
                    new()
                    {
                        Name = "FirstNameInitials",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstNameCode, cultures)
                    },
                    new()
                    {
                        Name = "PrimaryContactCategoryId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.ContactCategoryId, cultures), 
                        Relations = new []{new CsvRelation{CsvFile = "contactcategories.csv", Column = "ContactCategoryId"} }
                    },
                    new()
                    {
                        Name = "IsInactive",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.IsInactive, cultures)
                    },
                    new()
                    {
                        Name = "Gender",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Sex, cultures)
                    },
                    new()
                    {
                        Name = "Biography",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Biography, cultures)
                    },
                    new()
                    {
                        Name = "EnglishBiography",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.BiographyEnglish, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };

            return file;
        }
    }
}
