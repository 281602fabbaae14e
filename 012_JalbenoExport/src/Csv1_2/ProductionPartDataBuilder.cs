using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    ///     Builds a CSV import file for sub production data.
    /// </summary>
    public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ProductionChild, object>>[] InitializeFunctions()
        {
            // Each tuple pairs a column header with the function that reads its value, and the
            // array order is the column order in the file. Keep the names and order stable,
            // because the importer expects these fixed columns. The last two columns record when
            // the link between a parent and a child production was last changed and by whom.
            return
                new[]
                {
                    new Tuple<string, Func<ProductionChild, object>>("ParentProductionId", data => data.ParentProductionId),
                    new Tuple<string, Func<ProductionChild, object>>("ChildProductionId", data => data.ChildProductionId),
                    new Tuple<string, Func<ProductionChild, object>>("Sort", data => data.Sort),
                    new Tuple<string, Func<ProductionChild, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    new Tuple<string, Func<ProductionChild, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                };
        }

        #endregion
    }
}
