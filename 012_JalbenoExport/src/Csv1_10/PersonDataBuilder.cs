/*
 * Exports person records as persons.csv and describes that file's columns. InitializeFunctions
 * gives the base CsvDataBuilder a per-row table of thirteen column names, each paired with an
 * extractor over one ts_DataPerson. GetMetaData returns a CsvFile that covers the same thirteen
 * names with their types, captions localized for the given cultures, and a link from
 * ContactCategoryId into contactcategories.csv. For some columns the row value and the caption are
 * taken from different members of ts_DataPerson, so a change to a column has to be checked in both
 * methods.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    /// <summary>
    /// Declares no fields besides the two constants, and both members build new arrays on each
    /// call.
    /// </summary>
    public class PersonDataBuilder : CsvDataBuilder<ts_DataPerson>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Name under which GetMetaData describes this file.
        /// </summary>
        public const string FileName = "persons.csv";
        /// <summary>
        /// PersonId is published under this name in both methods.
        /// </summary>
        public const string IdentityColumnName = "PersonId";

        /// <summary>
        /// Each tuple pairs a column name with a function from one ts_DataPerson to that cell's
        /// value, boxed as object; nothing here checks that the names match those in GetMetaData.
        /// </summary>
        protected override Tuple<string, Func<ts_DataPerson, object>>[] InitializeFunctions()
        {
            // Text fields pass through ExportHelper.ConvertLineBreaks, IsInactive goes through
            // ConvertBoolToString, and ContactCategoryId and Sex go out unconverted. LinkToPicture
            // yields String.Empty for every person, so that column is present with empty cells.
            // The two biographies are known person fields fetched by GetPersonKnownField with
            // PersonDescr and PersonDescr_English, and they go through
            // ConvertLineBreaksByFieldType, which takes the field rather than a string.
            // LastModifiedOn reads LastModifiedOnWholePerson, whereas the genre and module-group
            // builders read LastModified.
            var result = new[]
                {
                   new Tuple<string, Func<ts_DataPerson, object>>(IdentityColumnName, data => data.PersonId),
                   new Tuple<string, Func<ts_DataPerson, object>>("AcademicTitle", data => ExportHelper.ConvertLineBreaks(data.Title)),
                   new Tuple<string, Func<ts_DataPerson, object>>("LastName", data => ExportHelper.ConvertLineBreaks(data.LastName)),
                   new Tuple<string, Func<ts_DataPerson, object>>("FirstName", data => ExportHelper.ConvertLineBreaks(data.FirstName)),
                   new Tuple<string, Func<ts_DataPerson, object>>("FirstNameInitials", data => ExportHelper.ConvertLineBreaks(data.FirstNameCode)),
                   new Tuple<string, Func<ts_DataPerson, object>>("ContactCategoryId", data => data.ContactCategoryId),
                   new Tuple<string, Func<ts_DataPerson, object>>("IsInactive", data => ExportHelper.ConvertBoolToString(data.IsInactive)),
                   new Tuple<string, Func<ts_DataPerson, object>>("Gender", data => data.Sex),
                   new Tuple<string, Func<ts_DataPerson, object>>("LinkToPicture", data => String.Empty),
                   new Tuple<string, Func<ts_DataPerson, object>>("Biography", data => ExportHelper.ConvertLineBreaksByFieldType(data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.PersonDescr))),
                   new Tuple<string, Func<ts_DataPerson, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModifiedOnWholePerson)),
                   new Tuple<string, Func<ts_DataPerson, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                   new Tuple<string, Func<ts_DataPerson, object>>("EnglishBiography", data => ExportHelper.ConvertLineBreaksByFieldType(data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.PersonDescr_English)))
                                        };
            return result;
        }

        /// <summary>
        /// Builds a new CsvFile on each call from the params cultures array, which may be empty,
        /// and every localized caption below comes from that array. Captions for the biography
        /// columns come from the Biography and BiographyEnglish properties, whereas their row
        /// values come from GetPersonKnownField.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat uses the bracketed column names [LastName] and [FirstName] separated
            // by a space, where the other builders give the bare text Name.
            var person = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[LastName] [FirstName]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(p => p.PersonId, cultures),
                Columns = new[]
                                                    {
                                                        new CsvColumn
                                                            {
                                                                // Like the other identity columns, this one sets no
                                                                // LocalizedNames.
                                                                Name = IdentityColumnName,
                                                                DataType = CsvDataType.Int
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "AcademicTitle",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Title, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "LastName",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.LastName, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "FirstName",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstName, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "FirstNameInitials",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstNameCode, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "ContactCategoryId",
                                                                DataType = CsvDataType.Int,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.ContactCategoryId, cultures),
                                                                Relations = new[]
                                                                    {
                                                                        new CsvRelation
                                                                            {
                                                                                // Declares that ContactCategoryId values refer to
                                                                                // the ContactCategoryId column of
                                                                                // contactcategories.csv; both names are literals and
                                                                                // must match how that file is described.
                                                                                CsvFile = "contactcategories.csv",
                                                                                Column = "ContactCategoryId",
                                                                            },
                                                                    }
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "IsInactive",
                                                                DataType = CsvDataType.Boolean,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.IsInactive, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "Gender",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Sex, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "LinkToPicture",
                                                                DataType = CsvDataType.String,
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "Biography",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Biography, cultures),
                                                            },
                                                        new CsvColumn
                                                            {
                                                                Name = "EnglishBiography",
                                                                DataType = CsvDataType.String,
                                                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.BiographyEnglish, cultures),
                                                            },
                                                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                                        ExportHelper.CreateLastModifiedByCsvColumn(cultures),
                                                    },
            };

            return person;
        }
    }
}
