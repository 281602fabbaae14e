// ReSharper disable PartialTypeWithSinglePart
namespace Jalbeno.Dispo.Tours
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Core;
    using DataClasses;
    using DataClasses.Dispo;
    using DataClasses.Personal;
    using DataClasses.Security;
    using Framework;
    using Framework.Annotations;
    using Framework.Csv;
    using Framework.Localization;
    using Framework.Tools;
    using Properties;

    /// <summary>
    /// Manager for tour cost and tour person exports
    /// </summary>
    public static partial class TourExportManager
    {
        /// <summary>
        /// Opens one CSV writer for the file, then writes all cost center rows followed by all
        /// person rows. Each builder is told whether location information is present.
        /// </summary>
        private static void ExportData([NotNull] IEnumerable<ICostCenterRow> costCenterRows, [NotNull] IEnumerable<IPersonRow> personRows, bool hasLocationInformation, [NotNull] string filePath, CsvSettings csvSettings)
        {
            // HasServiceInformation looks at both row sets before any record is written.
            var csvWriter = CsvManager.GetWriter(filePath, csvSettings, HasServiceInformation(costCenterRows, personRows));
            var costCenterWriter = new CostCenterRowCsvDataBuilder(hasLocationInformation);
            // PLINQ ForAll runs WriteRecord from several threads, so rows appear in no set order.
            // It blocks until all cost center rows are done, so person rows always follow them.
            costCenterRows.AsParallel().ForAll(row =>
            {
                csvWriter.WriteRecord(costCenterWriter.GetData(row));
            });
            var personWriter = new PersonRowCsvDataBuilder(hasLocationInformation);
            personRows.AsParallel().ForAll(row =>
            {
                csvWriter.WriteRecord(personWriter.GetData(row));
            });
        }
    }
}
