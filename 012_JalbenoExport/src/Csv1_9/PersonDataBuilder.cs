/*
 * Describes person records as persons.csv. A list of column-name and value-function pairs turns
 * each record into row values. GetMetaData describes the same columns with types, localized names
 * and a link to contact categories. Text values go through line-break conversion, the inactive
 * flag through ConvertBoolToString and the change date through GetInvariantLongDate. Both lists
 * share column names, so a column added to one must be added to the other.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_9;

public class PersonDataBuilder : CsvDataBuilder<ts_DataPerson>, ICsvMetaDataProvider
{
    public const string FileName = "persons.csv";
    public const string IdentityColumnName = "PersonId";

    /// <summary>
    /// Several columns read differently named members: AcademicTitle comes from Title,
    /// FirstNameInitials from FirstNameCode, Gender from Sex, and the change date from
    /// LastModifiedOnWholePerson. The two biographies are not read as properties; they are looked
    /// up with GetPersonKnownField by their known field key and converted with
    /// ConvertLineBreaksByFieldType. LinkToPicture is written as an empty string for every person.
    /// </summary>
    protected override Tuple<string, Func<ts_DataPerson, object>>[] InitializeFunctions() => [
        new Tuple<string, Func<ts_DataPerson, object>>(IdentityColumnName, data => data.PersonId),
        new Tuple<string, Func<ts_DataPerson, object>>("AcademicTitle", data => ExportHelper.ConvertLineBreaks(data.Title)),
        new Tuple<string, Func<ts_DataPerson, object>>("LastName", data => ExportHelper.ConvertLineBreaks(data.LastName)),
        new Tuple<string, Func<ts_DataPerson, object>>("FirstName", data => ExportHelper.ConvertLineBreaks(data.FirstName)),
        new Tuple<string, Func<ts_DataPerson, object>>("FirstNameInitials", data => ExportHelper.ConvertLineBreaks(data.FirstNameCode)),
        new Tuple<string, Func<ts_DataPerson, object>>("ContactCategoryId", data => data.ContactCategoryId),
        new Tuple<string, Func<ts_DataPerson, object>>("IsInactive", data => ExportHelper.ConvertBoolToString(data.IsInactive)),
        new Tuple<string, Func<ts_DataPerson, object>>("Gender", data => data.Sex),
        new Tuple<string, Func<ts_DataPerson, object>>("LinkToPicture", data => string.Empty),
        new Tuple<string, Func<ts_DataPerson, object>>("Biography", data => ExportHelper.ConvertLineBreaksByFieldType(data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.Biography))),
        new Tuple<string, Func<ts_DataPerson, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModifiedOnWholePerson)),
        new Tuple<string, Func<ts_DataPerson, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
        new Tuple<string, Func<ts_DataPerson, object>>("EnglishBiography", data => ExportHelper.ConvertLineBreaksByFieldType(data.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.BiographyEnglish)))
    ];

    /// <summary>
    /// DisplayFormat names the LastName and FirstName columns in brackets, where the other files
    /// give a single column name. The file's localized names come from the PersonId property, not
    /// from a type. ContactCategoryId links to the ContactCategoryId column of
    /// contactcategories.csv. The biography columns take their localized names from the Biography
    /// and BiographyEnglish properties, although their values come from the known field lookup.
    /// Like the identity column, LinkToPicture carries no localized names.
    /// </summary>
    public CsvFile GetMetaData(params CultureInfo[] cultures) => new CsvFile {
        Name = FileName,
        DisplayFormat = "[LastName] [FirstName]",
        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(p => p.PersonId, cultures),
        Columns = [
            new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
            new CsvColumn { 
                Name = "AcademicTitle", 
                DataType = CsvDataType.String, 
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Title, cultures)
            },
            new CsvColumn { 
                Name = nameof(ts_DataPerson.LastName), 
                DataType = CsvDataType.String, 
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.LastName, cultures)
            },
            new CsvColumn { 
                Name = nameof(ts_DataPerson.FirstName), 
                DataType = CsvDataType.String, 
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstName, cultures)
            },
            new CsvColumn { 
                Name = "FirstNameInitials", 
                DataType = CsvDataType.String,                 
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.FirstNameCode, cultures)
            },
            new CsvColumn { 
                Name = nameof(ts_DataPerson.ContactCategoryId), 
                DataType = CsvDataType.Int,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.ContactCategoryId, cultures),
                Relations = [ new CsvRelation { CsvFile = "contactcategories.csv", Column = "ContactCategoryId" } ]
            },
            new CsvColumn { 
                Name = nameof(ts_DataPerson.IsInactive), 
                DataType = CsvDataType.Boolean,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.IsInactive, cultures)
            },
            new CsvColumn { 
                Name = "Gender", 
                DataType = CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Sex, cultures)
            },
            new CsvColumn { 
                Name = "LinkToPicture", 
                DataType = CsvDataType.String
            },
            new CsvColumn { 
                Name = nameof(ts_DataPerson.Biography), 
                DataType = CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.Biography, cultures)
            },
            new CsvColumn { 
                Name = "EnglishBiography", 
                DataType = CsvDataType.String,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPerson>(a => a.BiographyEnglish, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
        ]
    };
} 
