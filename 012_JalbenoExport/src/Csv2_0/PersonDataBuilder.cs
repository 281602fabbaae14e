/*
 * Exports person records as persons.csv. InitializeFunctions turns each person into one value per
 * column with a lambda, and GetMetaData describes the same columns in the same order, with data
 * types, localized names and one relation, for receivers of the file. The two biography columns
 * are read from the known person fields PersonDataField23 and PersonDataField33 rather than from
 * plain properties. LastModifiedOn takes the latest change across the person and those two fields
 * through LastModifiedOnWholePerson. Column names are written as literals in both methods, so
 * renaming a column means changing it in both places to keep the values and the metadata matched.
 */
using System;
using System.Globalization;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// DataBuilder for producing the CSV-file containing all persons. 
    /// </summary>
    public class PersonDataBuilder :
        Core.Export.CsvDataBuilder<ts_DataPerson>,
        ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the CSV file.
        /// </summary>
        public const string FileName = "persons.csv";

        /// <summary>
        /// The name of the PersonId column.
        /// </summary>
        /// <remarks>
        /// This column is used by other CSV files as reference to the identity column. So changing this 
        /// constant may break other CSV files.
        /// </remarks>
        public const string IdentityColumnName = "PersonId";

        /// <summary>
        /// This method returns a list of functional descriptions for each column. Each function
        /// takes a person data object and transforms it into a string for the CSV file.
        /// All strings will be put into double-quotes automatically.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// All columns will be exported (including the optional ones).
        /// </remarks>
        protected override Tuple<string, Func<ts_DataPerson, object?>>[] InitializeFunctions()
        {
            // The order of these tuples sets the column order of the file and matches the Columns
            // array in GetMetaData one to one. Text properties go through ConvertLineBreaks. The
            // biography columns pass the field object returned by GetPersonKnownField to
            // ConvertLineBreaksByFieldType. PersonId, ContactCategoryId and Sex are returned
            // unchanged. LastModifiedOn calls LastModifiedOnWholePerson, so a row whose only
            // change is in a biography field still gets a newer timestamp.
            return new[]
            {
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    IdentityColumnName,
                    data => data.PersonId),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "AcademicTitle",
                    data => ExportHelper.ConvertLineBreaks(data.Title)),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "LastName",
                    data => ExportHelper.ConvertLineBreaks(data.LastName)),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "FirstName",
                    data => ExportHelper.ConvertLineBreaks(data.FirstName)),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "FirstNameInitials",
                    data => ExportHelper.ConvertLineBreaks(data.FirstNameCode)),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "PrimaryContactCategoryId",
                    data => data.ContactCategoryId),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "IsInactive",
                    data => ExportHelper.ConvertBoolToString(data.IsInactive)),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "Gender",
                    data => data.Sex),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "Biography",
                    data => ExportHelper.ConvertLineBreaksByFieldType(
                        data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.PersonDataField23))),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "EnglishBiography",
                    data => ExportHelper.ConvertLineBreaksByFieldType(
                        data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.PersonDataField33))),
                new Tuple<string, Func<ts_DataPerson, object?>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(LastModifiedOnWholePerson(data))),
            };
        }

        /// <summary>
        /// Computes the newest change time of a person together with its two biography fields. It
        /// starts from the person's own timestamp and raises the result to each field's
        /// LastModified whenever that is later. Example: the person was changed at 10:00,
        /// PersonDataField23 at 12:00, and PersonDataField33 is absent, so the result is 12:00.
        /// </summary>
        public DateTime LastModifiedOnWholePerson(ts_DataPerson person)
        {
            // LastModifiedOnWholePerson is nullable; when it is null, the person's plain
            // LastModified is the starting value.
            var lastModifiedOnWholePerson = person.LastModifiedOnWholePerson ?? person.LastModified;
            // GetPersonKnownField can yield null when the person has no such field, hence the null
            // checks below.
            var personDataField = person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.PersonDataField23);
            // A missing field leaves the running value unchanged. The comparison is strict, so a
            // field with an equal timestamp changes nothing.
            if (personDataField != null && personDataField.LastModified > lastModifiedOnWholePerson)
            {
                lastModifiedOnWholePerson = personDataField.LastModified;
            }
            // The variable is reused for the second field. Each check compares against the running
            // maximum, so swapping the order of the two checks gives the same result.
            personDataField = person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.PersonDataField33);
            if (personDataField != null && personDataField.LastModified > lastModifiedOnWholePerson)
            {
                lastModifiedOnWholePerson = personDataField.LastModified;
            }
            // The result is never earlier than the starting value from the person itself.
            return lastModifiedOnWholePerson;
        }


        /// <summary>
        /// Describes persons.csv for receivers, with the columns of InitializeFunctions, so they
        /// line up one to one with the exported values. DisplayFormat builds the label from the
        /// LastName and FirstName columns, so renaming either column breaks that label.
        /// PrimaryContactCategoryId links to the ContactCategoryId column of contactcategories.csv.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's own localized names are built from the PersonId property, and
            // DisplayFormat refers to columns by their bracketed names. The localized names of the
            // Biography and EnglishBiography columns come from the Biography and BiographyEnglish
            // properties, while their exported values come from the known fields. The final column
            // is produced by CreateLastModifiedOnCsvColumn, and it pairs with the last tuple of
            // InitializeFunctions.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[LastName] [FirstName]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(p => p.PersonId, cultures),
                Columns = new[]
                {
                    new CsvColumn {Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new CsvColumn
                    {
                        Name = "AcademicTitle",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Title, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "LastName",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.LastName, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "FirstName",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstName, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "FirstNameInitials",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstNameCode, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "PrimaryContactCategoryId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.ContactCategoryId, cultures),
                        Relations = new[] { new CsvRelation { CsvFile = "contactcategories.csv", Column = "ContactCategoryId" } }
                    },
                    new CsvColumn
                    {
                        Name = "IsInactive",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.IsInactive, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Gender",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Sex, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Biography",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Biography, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "EnglishBiography",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.BiographyEnglish, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
        }
    }
}
