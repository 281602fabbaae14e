/*
 * Writes a semicolon-separated CSV of absences for a wage-export run. ExportData loads the
 * main-department contracts of the chosen departments for the exported period, looks up the time
 * accounts named in the settings, and asks an UrlaubsReportData instance for per-person report
 * entries limited to those accounts. Each entry can yield up to three rows, one per absence type
 * and count pair; AbsentExportData shapes each row and AbsentDataBuilder turns it into column
 * values. Configure must run before ExportData, because the settings field it fills is read
 * without a null check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Export;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;
using Jalbeno.Perso.Report;

namespace Jalbeno.Perso.Export.Provider.AbsentData.v_1_1
{
    /// <summary>
    /// Exports absence days per selected time account, with up to three rows per report entry.
    /// </summary>
    [ExportSettingsPage("Jalbeno.Perso.Forms.Export.GeneralSettingsPage, RalviVia.Forms", 0),
     ExportSettingsPage("Jalbeno.Perso.Forms.Export.Provider.AbsentData.v_1_1.AccountSelectionPage, RalviVia.Forms", 10),
     ExportSettingsType("Jalbeno.Perso.Export.Provider.AbsentData.v_1_1.AbsentDataExportSettings, RalviVia")]
    public class AbsentDataExportProvider : IWageDataExportProvider, IConfigurable<string>, IExportProvider
    {
        /// <summary>
        /// Holds the account selection and the count flag, both parsed from XML by Configure and
        /// read during ExportData.
        /// </summary>
        AbsentDataExportSettings m_settings;

        public bool SupportsProgressNotification
        {
            get { return true; }
        }

        public bool SupportsCancellation
        {
            get { return false; }
        }

        #region Events

        /// <summary>
        /// The explicit interface event accepts handlers and drops them, so subscribers reaching it
        /// through IWageDataExportProvider never receive error notifications.
        /// </summary>
        event ExportErrorEventHandler IWageDataExportProvider.ExportError
        {
            add { }
            remove { }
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

        #region Cancel / IsCancelling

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
            Zeitraum period = configuration.ExportedPeriod.GetPeriod(false);

            ts_DataDepartment[] departments = configuration.ExportedDepartments;
            // Contracts come back ordered by department sort key, and that order is kept when they
            // are passed to FetchData as an array.
            IList<ts_DataContract> contracts = LoadContracts(departments, period);

            // With no account ids selected this is an empty array, not null, so the report
            // settings receive zero accounts.
            ICollection<ts_DataTimeAccount> accounts = GetAccounts(m_settings);
            UrlaubsReportData reportData = Dependency.Resolve<UrlaubsReportData>();
            // A fresh report instance is resolved from the container for each export, and its
            // settings switch off empty entries and vacation data before the selected accounts are
            // added.
            UrlaubReportSettings settings = new UrlaubReportSettings { ShowEmptyEntries = false, ShowVacationData = false };
            settings.TimeAccounts.AddRange(accounts);
            reportData.Settings = settings;
            // The UseBrokenCountAlgorithm flag from the settings is passed to FetchData unchanged.
            IList<UrlaubsReportData.Person> personData = reportData.FetchData(contracts.ToArray(), period, m_settings.UseBrokenCountAlgorithm);

            // The file goes into the configured export folder under a name that ExportTools builds
            // with a .csv extension, and the ExportResult lists only that path.
            string exportedFile = Path.Combine(configuration.GetExportFolder().FullName, ExportTools.GetPrettyFileName(configuration, ".csv"));
            ExportDataToFile(personData, exportedFile);
            return new ExportResult { ExportedFiles = new[] { exportedFile } };
        }

        /// <summary>
        /// No header row is written, so the file holds only data records: people in report order,
        /// each person's entries in order, and up to three rows per entry.
        /// </summary>
        private void ExportDataToFile(IList<UrlaubsReportData.Person> personData, string fileName)
        {
            AbsentDataBuilder builder = new AbsentDataBuilder();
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
                foreach (var person in personData)
                {
                    // People with no entries add no rows at all.
                    if (person.HasEintraege)
                    {
                        foreach (var entry in person.Eintraege)
                        {
                            // Types 1, 2 and 3 are written in order for each entry. Each one is
                            // skipped when Create returns null.
                            AbsentExportData first = AbsentExportData.FromAzt1(person.Vetrag.Person, entry);
                            // Example: an entry whose Aztyp1 is set with Anzahl1 = 2.5 and whose
                            // Aztyp3 is set with Anzahl3 = 0 writes only the first row, because
                            // Create rejects counts of zero or less.
                            if (first != null)
                            {
                                writer.WriteRecord(builder.GetData(first));
                            }

                            AbsentExportData second = AbsentExportData.FromAzt2(person.Vetrag.Person, entry);
                            if (second != null)
                            {
                                writer.WriteRecord(builder.GetData(second));
                            }

                            AbsentExportData third = AbsentExportData.FromAzt3(person.Vetrag.Person, entry);
                            if (third != null)
                            {
                                writer.WriteRecord(builder.GetData(third));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the selected ids by primary key in the shared data cache; a null or empty id
        /// list returns at once without touching the cache.
        /// </summary>
        private ICollection<ts_DataTimeAccount> GetAccounts(AbsentDataExportSettings settings)
        {
            if (settings.AccountIds == null || settings.AccountIds.Length == 0)
            {
                return new ts_DataTimeAccount[0];
            }

            return ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataTimeAccount_C, ts_DataTimeAccount>(settings.AccountIds);
        }

        /// <summary>
        /// Limits the contracts to the period and departments, counts only each contract's main
        /// department, and preloads the department associations that the sort below reads.
        /// </summary>
        private IList<ts_DataContract> LoadContracts(ts_DataDepartment[] exportedDepartments, Zeitraum period)
        {
            ContractFilter filter = new ContractFilter()
                {
                    Period = period,
                    Departments = exportedDepartments,
                    OnlyMainDepartment = true,
                    PreLoadingData = ContractFilter.PreLoading.DepartmentAssocs,
                };
            ts_DataContract_C contracts = new ts_DataContract_C(ts_evt.aktConnection, filter, null);
            // A contract with no department in the period gets a null key through the
            // null-conditional operator, and OrderBy's default comparer puts null keys before all
            // others.
            return contracts.OrderBy(n => n.GetContractDepartment(period)?.SortKey).ToList();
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

        public void Configure(string configuration)
        {
            m_settings = ts_Serialization.DeserializeFromXmlString<AbsentDataExportSettings>(configuration);
        }
        #endregion

        #region External Information
        public string Id
        {
            // The id comes from the GetVersionedName extension applied to this instance, not from
            // a stored value.
            get { return this.GetVersionedName(); }
        }

        [Framework.Annotations.LocalizationRequiredAttribute(false)]
        public string Name
        {
            // A fixed identifier; the attribute marks the literal as not needing localization.
            get { return "AbsentDataExport"; }
        }

        public string Description
        {
            get { return null; }
        }

        public string Version
        {
            // Version 1.1 matches the v_1_1 namespace this class lives in.
            get { return "1.1"; }
        }

        public string Revision
        {
            get { return "0"; }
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
#pragma warning disable 1591 // Fehlender Comment für öffentlichen, sichtbaren Typ oder Member
        [Framework.Annotations.CanBeNullAttribute]
        public string ObsoleteDescription
        {
            get { return null; }
        }
#pragma warning restore 1591 // Fehlender Comment für öffentlichen, sichtbaren Typ oder Member

#endregion
    }
}
