/*
 * Defines four CSV export builders, one per record type: person functions, subdivisions, cast
 * entries and contact categories. Each derives from CsvDataBuilder and overrides
 * InitializeFunctions to return an array of pairs. In each pair, the string is a column name and
 * the function reads that column's value from one record. Every builder ends with the same two
 * columns: LastModifiedOn, formatted by ExportHelper.GetInvariantLongDate, and LastModifiedBy,
 * resolved by ExportHelper.GetUserName.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_3
{
    /// <summary>
    /// Exports PersonId as it stands, while the BJBAufgabeNr, BJBSort and BJBGenPos fields are
    /// renamed to the columns FunctionId, Sort and PositionDescription.
    /// </summary>
    public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>
    {
        protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
        {
            return new[]
        {
Tuple.Create<string, Func<ts_DataContract, object>>("PersonId", data => data.PersonId),
Tuple.Create<string, Func<ts_DataContract, object>>("FunctionId", data => data.BJBAufgabeNr),
Tuple.Create<string, Func<ts_DataContract, object>>("Sort", data => data.BJBSort),
Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription", data => data.BJBGenPos),
Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }
    }

    /// <summary>
    /// Every column except the trailing modification pair takes the property of the same name
    /// unchanged.
    /// </summary>
    public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>
    {
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[] InitializeFunctions()
        {
            return new[]
        {
Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("SubdivisionId", data => data.SubdivisionId),
Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("FormId", data => data.FormId),
Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Name", data => data.Name),
Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Sort", data => data.Sort),
Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("DisplayNumber", data => data.DisplayNumber),
Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }
    }

    /// <summary>
    /// Each of the three id columns reads through a nested object, so Activity, Role and Person
    /// must all be non-null, or the selector throws. The person column is named PersId, not
    /// PersonId as in the person-functions export.
    /// </summary>
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
    {
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
        {
            return new[]
            {
new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("ActivityId", data => data.Activity.ActivityId),
new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("RoleId", data => data.Role.RoleId),
new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("PersId", data => data.Person.PersonId),
new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }

    public class ContactCategoriesDataBuilder : CsvDataBuilder<ts_DataContactCategory>
    {
        protected override Tuple<string, Func<ts_DataContactCategory, object>>[] InitializeFunctions()
        {
            return new[]
            {
new Tuple<string, Func<ts_DataContactCategory, object>>("ContactCategoryId", data => data.ContactCategoryID),
new Tuple<string, Func<ts_DataContactCategory, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
new Tuple<string, Func<ts_DataContactCategory, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }
    }

}
