/*
 * Turns role records into CSV rows: the override hands its base class one pair per column, a
 * header name and a function that computes that cell from a single ts_DataRole.
 */
using System;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_1
{
    public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>
    {
        protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
        {
            // Headers differ from field names in places: RoleCategoryId is read from RoleTypeId,
            // and Sort0, Sort1 and Sort2 are read from Pos, Leporello and Plakat. Name goes
            // through ConvertLineBreaks and both flags go through ConvertBoolToString, so the
            // cells hold the exported form rather than the raw values.
            return new[]
                {
                    new Tuple<string, Func<ts_DataRole, object>>("RoleId", data => data.RoleId),
                    new Tuple<string, Func<ts_DataRole, object>>("RoleCategoryId", data => data.RoleTypeId),
                    new Tuple<string, Func<ts_DataRole, object>>("ProductionId", data => data.ProductionId),
                    new Tuple<string, Func<ts_DataRole, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataRole, object>>("Sort0", data => data.Pos),
                    new Tuple<string, Func<ts_DataRole, object>>("Sort1", data => data.Leporello),
                    new Tuple<string, Func<ts_DataRole, object>>("Sort2", data => data.Plakat),
                    new Tuple<string, Func<ts_DataRole, object>>("IsStarRole", data => ExportHelper.ConvertBoolToString(data.IsStarRole)),
                    new Tuple<string, Func<ts_DataRole, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                    new Tuple<string, Func<ts_DataRole, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
                    new Tuple<string, Func<ts_DataRole, object>>("IsProductionteam", production => ExportHelper.ConvertBoolToString(production.IsProductionTeam)),
                };
        }
    }
}
