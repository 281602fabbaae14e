/*
 * Exports person records as rows of a persons CSV file and describes that file's layout.
 * InitializeFunctions maps each column name to a function that reads the value from a
 * ts_DataPerson, including two biography texts fetched through GetPersonKnownField. GetMetaData
 * declares matching columns with their types, captions and a link to contact categories.
 * LastModifiedOnWholePerson feeds the LastModifiedOn column with the latest change time across the
 * person and both biography fields, so a change to a biography alone still moves that date
 * forward.
 */
using System;
using System.Globalization;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class PersonDataBuilder : Core.Export.CsvDataBuilder<ts_DataPerson>, Csv.ICsvMetaDataProvider
    {
        /// <summary>
        /// Name given to the exported file in GetMetaData.
        /// </summary>
        public const string FileName = "persons.csv";
        /// <summary>
        /// Shared by the first value function and the first metadata column, which carries no
        /// captions.
        /// </summary>
        public const string IdentityColumnName = "PersonId";
        
        /// <summary>
        /// Values are written in this order; the metadata below declares the same columns, so the two
        /// lists line up one to one.
        /// </summary>
        protected override Tuple<string, Func<ts_DataPerson, object>>[] InitializeFunctions()
        {
            // Several columns read differently named properties: AcademicTitle from Title,
            // FirstNameInitials from FirstNameCode, PrimaryContactCategoryId from
            // ContactCategoryId, and Gender from Sex, which is written as is without line-break
            // conversion. The biographies pass through ConvertLineBreaksByFieldType with whatever
            // GetPersonKnownField returns; LastModifiedOnWholePerson guards against a null result
            // from that same call.
            return new Tuple<string, Func<ts_DataPerson, object>>[]
                {
                    new Tuple<string, Func<ts_DataPerson, object>>(IdentityColumnName, data => data.PersonId),
                    new Tuple<string, Func<ts_DataPerson, object>>("AcademicTitle", data => ExportHelper.ConvertLineBreaks(data.Title)),
                    new Tuple<string, Func<ts_DataPerson, object>>("LastName", data => ExportHelper.ConvertLineBreaks(data.LastName)),
                    new Tuple<string, Func<ts_DataPerson, object>>("FirstName", data => ExportHelper.ConvertLineBreaks(data.FirstName)),
                    new Tuple<string, Func<ts_DataPerson, object>>("FirstNameInitials", data => ExportHelper.ConvertLineBreaks(data.FirstNameCode)),
                    new Tuple<string, Func<ts_DataPerson, object>>("PrimaryContactCategoryId", data => data.ContactCategoryId),
                    new Tuple<string, Func<ts_DataPerson, object>>("IsInactive", data => ExportHelper.ConvertBoolToString(data.IsInactive)),
                    new Tuple<string, Func<ts_DataPerson, object>>("Gender", data => data.Sex),
                    new Tuple<string, Func<ts_DataPerson, object>>("Biography", data => ExportHelper.ConvertLineBreaksByFieldType(data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.Biography))),
                    new Tuple<string, Func<ts_DataPerson, object>>("EnglishBiography", data => ExportHelper.ConvertLineBreaksByFieldType(data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.EnglishBiography))),
                    // dont use BaseClass.lastModified cause if changes in persons fields are made this is the only place where it can be saved
                    new Tuple<string, Func<ts_DataPerson, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(LastModifiedOnWholePerson(data))),
                };
        }

        /// <summary>
        /// Returns the latest of the person's own change time and the change times of the two
        /// biography fields. It starts from LastModifiedOnWholePerson when that has a value,
        /// otherwise from LastModified, then raises the result for each biography field that exists
        /// and is later. For example, with a start of T, a Biography change at T+2 and an
        /// EnglishBiography change at T+1, the first check lifts the result to T+2 and the second
        /// leaves it there, so T+2 is returned.
        /// </summary>
        public DateTime LastModifiedOnWholePerson(ts_DataPerson person)
        {
           
            // A null whole-person time falls back to the record's own LastModified, so the
            // starting value is never empty.
            DateTime lastModifiedOn = person.LastModifiedOnWholePerson ?? person.LastModified;

             // When the field is missing, the result is null and the check below is skipped,
             // leaving the date unchanged.
             var datePerson = person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.Biography);
            
             if (datePerson != null && datePerson.LastModified > lastModifiedOn)
             {
                 lastModifiedOn = datePerson.LastModified;
             }

             // The same variable is reused for the English field. The strict greater-than means an
             // equal time keeps the current value.
             datePerson = person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.EnglishBiography);
            
             if (datePerson != null && datePerson.LastModified > lastModifiedOn)
             {
                 lastModifiedOn = datePerson.LastModified;
             }
                                               
            return lastModifiedOn;
        }

        #region ICsvMetaDataProvider Members

        /// <summary>
        /// Builds a new CsvFile on each call. The cultures array is passed to every caption helper,
        /// so the captions follow whatever cultures the caller lists.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file caption comes from the PersonId property rather than from a type. The
            // display format names two columns in brackets, unlike the plain Name used by the
            // other builders here.
            var result = new CsvFile
                {
                    Name = FileName,
                    DisplayFormat = @"[LastName] [FirstName]",
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(p => p.PersonId, cultures),
                    Columns = new[]
                        {
                            new CsvColumn
                                {
                                    // The identity column has no LocalizedNames.
                                    Name = IdentityColumnName,
                                    DataType = CsvDataType.Int,
                                },
                            new CsvColumn
                                {
                                    Name = "AcademicTitle", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Title, cultures),
                                },
                            new CsvColumn
                                {
                                    Name = "LastName", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.LastName, cultures),
                                },                            
                            new CsvColumn
                                {
                                    Name = "FirstName", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstName, cultures),
                                },                            
                            new CsvColumn
                                {
                                    Name = "FirstNameInitials", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstNameCode, cultures),
                                },                            
                              new CsvColumn
                                {
                                    Name = "PrimaryContactCategoryId", 
                                    DataType = CsvDataType.Int,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.ContactCategoryId, cultures),
                                    Relations = new []{ new CsvRelation{CsvFile = "contactcategories.csv", Column = "ContactCategoryId"}},
                                 },
                              new CsvColumn
                                {
                                    Name = "IsInactive",
                                    DataType = CsvDataType.Boolean,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.IsInactive, cultures),
                                },                            
                            new CsvColumn
                                {
                                    Name = "Gender",
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Sex, cultures),
                                },
                            new CsvColumn
                                {
                                    Name = "Biography",
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Biography, cultures),
                                },                            
                            new CsvColumn
                                {
                                    Name = "EnglishBiography",
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.BiographyEnglish, cultures),
                                },       
                            Csv.ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        }
                };
            return result;
        }

        #endregion
    }
}
