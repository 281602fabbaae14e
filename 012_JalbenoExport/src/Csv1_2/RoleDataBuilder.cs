/*
 * Turns role entities into CSV rows for the Csv1_2 export. The single override hands the
 * CsvDataBuilder base an array of header and selector pairs, one per column. Each pair reads a
 * field of ts_DataRole and runs it through ExportHelper where text, flags or audit data need
 * converting.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    ///     Builds a CSV import file for role data.
    /// </summary>
    public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
        {
            // Several headers differ from the properties behind them: RoleCategoryId reads
            // RoleTypeId, and Sort0, Sort1 and Sort2 read Pos, Leporello and Plakat. Both flag
            // columns go through ConvertBoolToString instead of passing the raw bool.
            // IsProductionteam is listed after the two LastModified columns, so it sits last in
            // the array.
            return
                new[]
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
                    new Tuple<string, Func<ts_DataRole, object>>("IsProductionteam", production => ExportHelper.ConvertBoolToString(production.IsProductionTeam))
                };
        }

        #endregion
    }
}
