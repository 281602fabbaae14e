using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.Provider.TimeAccount
{
    /// <summary>
    /// Writes one semicolon-separated file of monthly time-account balances per export; it has no
    /// protocol, no cancellation and raises no errors.
    /// </summary>
    public class TimeAccountExportProvider : IWageDataExportProvider
    {
        #region Implementation of IWageDataExportProvider

        /// <summary>
        /// Gets a value indicating whether the provider supports progress notification.
        /// </summary>
        /// <value>true if supports progress notification; otherwise, <see langword="false"/>.</value>
        public bool SupportsProgressNotification
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the provider supports cancellation.
        /// </summary>
        /// <value><c>true</c> if supports cancellation; otherwise, <c>false</c>.</value>
        public bool SupportsCancellation
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Error subscriptions are accepted and discarded, so the task's error log always stays
        /// empty for this provider.
        /// </summary>
        event ExportErrorEventHandler IWageDataExportProvider.ExportError { add {} remove {} }

        /// <summary>
        /// Called when the progress is changed.
        /// </summary>
        public event ExportProgressEventHandler ExportProgressChanged;

        /// <summary>
        /// Called when the progress is changed.
        /// </summary>

        public void OnExportProgressChanged(string text, int percent)
        {
            var handler = ExportProgressChanged;
            if (handler != null)
            {
                handler(text, percent);
            }
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public void Cancel()
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is cancelling.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is cancelling; otherwise, <c>false</c>.
        /// </value>
        public bool IsCancelling
        {
            get { return false; }
        }

        /// <summary>
        /// Overload with a file, departments and month is not used for this export and has no
        /// effect.
        /// </summary>
        public void ExportData(string fileName, ts_DataDepartment[] departments, YearMonth month) { }

        public ExportResult ExportData(ExportWageDataConfiguration configuration)
        {
            // Only contracts in the chosen departments and period are loaded, counting only each
            // contract's main department.
            var period = configuration.ExportedPeriod.GetPeriod(false);
            var selection = new ContractFilter
            {
                Period = period,
                Departments = configuration.ExportedDepartments,
                OnlyMainDepartment = true,
                PreLoadingData = ContractFilter.PreLoading.LoadAll
            };
            var contracts = new ts_DataContract_C(ts_evt.aktConnection, selection);
            // People are loaded and contracts cached before the month values are built, since the
            // data builder reads person and contract details per row.
            contracts.LoadPersonen();
            ts_evt.DataCache.AddRangeDataClass<ts_DataContract>(contracts);
            var values = new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, contracts, new PeriodMonth(period));

            // The file name comes from the export configuration, so repeated exports with the same
            // settings overwrite the same file.
            var filePath = Path.Combine(configuration.GetExportFolder().FullName, ExportTools.GetPrettyFileName(configuration, ".csv"));

            ExportDataToFile(values, filePath);

            return new ExportResult
            {
                ExportedFiles = new[] { filePath }
            };
        }

        void ExportDataToFile(IList<ts_DataTimeAccountMonthValue> personData, string fileName)
        {
            var dataBuilder = new TimeAccountDataBuilder();
            // Encoding.Default is used; on .NET 8 that is UTF-8 without BOM, which affects how
            // spreadsheet tools read umlauts.
            using (var sw = new StreamWriter(fileName, false, Encoding.Default))
            using (var output = new CsvWriter(sw) { ForceDelimit = false, NewLine = Environment.NewLine, ValueSeparator = ';' })
            {
                output.WriteRecord(dataBuilder.GetHeader());
                // Values within 0.001 of zero are dropped, e.g. 0.0004 hours is not written; rows
                // sort by month, person name, then account.
                foreach (var data in from n in personData where Math.Abs(n.DataValue) > 0.001 orderby n.YearMonth, n.Contract.Person.KeyName, n.TimeAccountId select n)
                {
                    output.WriteRecord(dataBuilder.GetData(data));
                }
            }
        }

        /// <summary>
        /// Returns null; callers reading the protocol must cope with its absence.
        /// </summary>
        public WageExportProtocol GetProtocol()
        {
            return null;
        }

        public string GetFileName()
        {
            return null;
        }

        #endregion

        #region Implementation of IConfigurable<string>

        /// <summary>
        /// Configures the object using the specified configuration.
        /// </summary>
        /// <param name="configuration"></param>
        public void Configure(string configuration) {}

        #endregion

        #region Implementation of IExportProvider

        /// <summary>
        /// Gets the id of the export provider.
        /// </summary>
        public string Id
        {
            get { return this.GetVersionedName(); }
        }

        /// <summary>
        /// Gets the name of the export provider.
        /// </summary>
        [LocalizationRequired(false)]
        public string Name
        {
            get { return "TimeAccountExport"; }
        }

        /// <summary>
        /// Gets the description of the export provider.
        /// </summary>
        public string Description => null;

        /// <summary>
        /// Gets the version number of the export provider.
        /// </summary>
        public string Version => "1.0";

        /// <summary>
        /// Gets the revision of the export provider.
        /// </summary>
        public string Revision => "1";

        public bool IsObsolete => false;

        [CanBeNull]
        public string ObsoleteDescription => null;

        #endregion
    }
}
