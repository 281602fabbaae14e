/*
 * Writes a semicolon-separated CSV of working minutes per cost unit for a wage-export run.
 * ExportData loads the main-department contracts of the exported departments for the period, loads
 * their persons and adds the contracts to the shared data cache. It then builds cost-unit
 * working-time records for those contracts against the roster type from GetArbeitsplan and loads
 * their duties. ExportDataToFile writes a header and one row per record with non-zero minutes,
 * sorted by shift date and then by person key name. The provider keeps no settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Export;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.Provider.CostUnitHour
{
    public class CostUnitHourExportProvider : IWageDataExportProvider, IConfigurable<string>, IExportProvider
    {
        public bool SupportsProgressNotification
        {
            get { return true; }
        }

        public bool SupportsCancellation
        {
            get { return false; }
        }

        #region Events

        event ExportErrorEventHandler IWageDataExportProvider.ExportError
        {
            add {}
            remove{}
        }

        public event ExportProgressEventHandler ExportProgressChanged;

        ///<summary> For internal use only </summary>
        public void OnExportProgressChanged(string text, int percent)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            ExportProgressEventHandler handler = ExportProgressChanged;
            if (handler != null)
            {
                handler(text, percent);
            }
        }

        #endregion

        #region Cancel

        public void Cancel()
        {
        }

        public bool IsCancelling
        {
            get { return false; }
        }

        #endregion

        #region ExportData

        public void ExportData(string fileName, ts_DataDepartment[] departments, YearMonth month)
        {
        }

        public ExportResult ExportData(ExportWageDataConfiguration configuration)
        {
            // This one Zeitraum drives both the contract filter and the working-time query, so
            // both cover the same dates.
            Zeitraum period = configuration.ExportedPeriod.GetPeriod(false);
            DataClasses.Personal.ContractFilter filter = new DataClasses.Personal.ContractFilter()
                {
                    Period = period,
                    Departments = configuration.ExportedDepartments,
                    OnlyMainDepartment = true,
                    PreLoadingData = DataClasses.Personal.ContractFilter.PreLoading.DepartmentAssocs,
                };
            DataClasses.Personal.ts_DataContract_C contracts = new DataClasses.Personal.ts_DataContract_C(DataClasses.Global.ts_evt.aktConnection, filter, null);
            // Persons are loaded and the contracts are cached before the working-time collection
            // is built from them; the sort in ExportDataToFile later reads each record's
            // Contract.Person.KeyName.
            contracts.LoadPersonen();
            DataClasses.Global.ts_evt.DataCache.AddRangeDataClass<DataClasses.Personal.ts_DataContract>(contracts);

            DataClasses.Perso.ts_DataCostUnitWorkingTime_C data = new ts_DataCostUnitWorkingTime_C(
                    DataClasses.Global.ts_evt.aktConnection,
                    period,
                    contracts,
                    DataClasses.Perso.ts_DataRosterType_C.GetArbeitsplan());
            data.LoadDuties();

            // The file goes into the export folder under a name ExportTools builds with a .csv
            // extension, and the ExportResult lists only that path.
            string exportedFile = Path.Combine(configuration.GetExportFolder().FullName, ExportTools.GetPrettyFileName(configuration, ".csv"));
            ExportDataToFile(data, exportedFile);
            return new ExportResult { ExportedFiles = new[] { exportedFile } };
        }

        private void ExportDataToFile(IList<ts_DataCostUnitWorkingTime> data, string fileName)
        {
            CostUnitHourDataBuilder builder = new CostUnitHourDataBuilder();
            // The false argument overwrites any existing file of that name instead of appending to
            // it.
            using (StreamWriter target = new StreamWriter(fileName, false, System.Text.Encoding.Default))
            using (CsvWriter writer = new CsvWriter(target)
                {
	                ForceDelimit = false,
	                NewLine = Environment.NewLine,
                    ValueSeparator = ';',
                    })
            {
                // Unlike the absence export, this file always starts with a header row from the
                // builder.
                writer.WriteRecord(builder.GetHeader());
                // Only records with exactly zero minutes are dropped; negative ones are kept.
                // Example: records dated the 3rd for B, the 1st for C and the 1st for A are
                // written as 1st A, 1st C, 3rd B.
                foreach (var entry in data.Where(n => n.Minutes != 0).OrderBy(n => n.ShiftDay.Date).ThenBy(n => n.ShiftDay.Contract.Person.KeyName))
                {
                    writer.WriteRecord(builder.GetData(entry));
                }
            }
        }

        #endregion

        #region GetProtocol / GetFileName

        public WageExportProtocol GetProtocol()
        {
            return null;
        }

        public string GetFileName()
        {
            return null;
        }

        #endregion

        #region Configuration

        /// <summary>
        /// No settings are read, so any configuration string, null included, is accepted and
        /// changes nothing.
        /// </summary>
        public void Configure(string configuration)
        {
        }

        #endregion

        #region External Information

        public string Id
        {
            // The id comes from the GetVersionedName extension applied to this instance, so it
            // follows the Name and Version values.
            get { return this.GetVersionedName(); }
        }

        [Framework.Annotations.LocalizationRequiredAttribute(false)]
        public string Name
        {
            get { return "CostUnitHourExport"; }
        }

        public string Description
        {
            get { return null; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        public string Revision
        {
            get { return "1"; }
        }

        /// <summary> Gibt an, ob dieser ExportProvider veraltet ist </summary>
        public bool IsObsolete
        {
            get { return false; }
        }

        /// <summary>
        /// Gibt bei veralteten ExportProvidern (Eigenschaft IsObsolete = true) einen Hinweistext für den
        /// Ersatzprovider zurück bzw. kann anderweitig genutzt werden.
        /// Ist IsObselote gleich false, dann kann der Rückgabewert ignoriert werden.
        /// <returns>Hinweistext oder Null</returns>
        /// </summary>
        [Framework.Annotations.CanBeNullAttribute]
        public string ObsoleteDescription
        {
            get { return null; }
        }
        #endregion
    }
}
