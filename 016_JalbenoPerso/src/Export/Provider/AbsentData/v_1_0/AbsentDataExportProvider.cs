/*
 * Exports the absences of the chosen departments and period to a semicolon-separated CSV file.
 * ExportData loads main-department contracts and collects the time accounts with the two formulas.
 * It then lets the vacation report data fetch per-person entries for those accounts and writes one
 * row per absence type on each entry into a file in the configured export folder. The returned
 * result lists that single file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Export;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;
using Jalbeno.Perso.Report;


namespace Jalbeno.Perso.Export.Provider.AbsentData.v_1_0
{
   public class AbsentDataExportProvider : IWageDataExportProvider, IConfigurable<string>
   {
      public bool SupportsProgressNotification => true;
      public bool SupportsCancellation => false;
      /// <summary>
      /// The explicit accessors ignore handlers, so subscribing to ExportError through the
      /// interface has no effect.
      /// </summary>
      event ExportErrorEventHandler IWageDataExportProvider.ExportError { add {} remove {} }
      public event ExportProgressEventHandler ExportProgressChanged;
      public void OnExportProgressChanged(string text, int percent)
      {
         ExportProgressChanged?.Invoke(text, percent);
      }
      /// <summary>
      /// Does nothing, matching SupportsCancellation being false; IsCancelling stays false.
      /// </summary>
      public void Cancel()
      {
      }
      public bool IsCancelling { get; } = false;

      public string FullName { get; } = "AbsentDataExport V1.0";

      public void ExportData(string fileName, ts_DataDepartment[] departments, YearMonth month)
      {
      }

      public ExportResult ExportData(ExportWageDataConfiguration configuration)
      {
         var period = configuration.ExportedPeriod.GetPeriod();
         var departments = configuration.ExportedDepartments;
         var contracts = LoadContracts(departments, period);
         var timeAccounts = GetAccounts(configuration);
         var vacationData = Dependency.Resolve<UrlaubsReportData>();
         // Settings is assigned before the account list is filled, because the new settings object
         // replaces any list set up earlier.
         vacationData.Settings = new UrlaubReportSettings
         {
            ShowEmptyEntries = false,
            ShowVacationData = false
         };
         vacationData.Settings.TimeAccounts.AddRange(timeAccounts);
         var personData = vacationData.FetchData(contracts.ToArray(), period, true);
         // The file name comes from the configuration with a .csv extension and is combined with
         // the export folder's full path; the same path is returned in ExportedFiles.
         var fullExportPath = Path.Combine(configuration.GetExportFolder().FullName, ExportTools.GetPrettyFileName(configuration, ".csv"));
         ExportDataToFile(personData, fullExportPath);
         return new ExportResult() { ExportedFiles = new[] { fullExportPath } };

      }
      /// <summary>
      /// Rows follow the order of personData, then each person's entries, then the three absence
      /// slots of each entry; a person without entries produces no row.
      /// </summary>
      void ExportDataToFile(IList<UrlaubsReportData.Person> personData, string fileName)
      {
         var absentDataBuilder = new AbsentDataBuilder();
         #region storeInlineFunction
         // Shared by the three slots: a slot with no absence status, or with zero or negative
         // days, writes nothing. Otherwise the row uses the entry's Von and Bis dates as its
         // period and the contract's person.
         void storeInlineFunction(IAbsentStatus absentStatus, double absentDays, UrlaubsReportData.Eintrag eintrag, UrlaubsReportData.Person person, CsvWriter writer)
         {
            if (absentStatus == null || absentDays <= 0)
            {
               return;
            }
            var absentExportData = new AbsentExportData
            {
               AbsentStatus = absentStatus,
               NumDays = absentDays,
               Period = new Zeitraum(eintrag.Von, eintrag.Bis),
               Person = person.Vetrag.Person
            };
            writer.WriteRecord(absentDataBuilder.GetData(absentExportData));
         }

         #endregion
         // Overwrites any existing file because append is false, and writes in the platform's
         // default encoding; both writers are disposed even if writing throws.
         using (var stream = new StreamWriter(fileName, false, Encoding.Default))
         using (var csvWriter = new CsvWriter(stream) { ForceDelimit = false, NewLine = Environment.NewLine, ValueSeparator = ';' })
         {
            foreach (var person in personData)
            {
               if (!person.HasEintraege)
               {
                  continue;
               }
               foreach (var eintrag in person.Eintraege)
               {
                  // One entry can hold up to three absence types, each with its own count, so it
                  // yields zero to three rows with the same dates. Example: Aztyp1 with 2 days and
                  // Aztyp2 null gives one row with NumDays 2.
                  storeInlineFunction(eintrag.Aztyp1, eintrag.Anzahl1, eintrag, person, csvWriter);
                  storeInlineFunction(eintrag.Aztyp2, eintrag.Anzahl2, eintrag, person, csvWriter);
                  storeInlineFunction(eintrag.Aztyp3, eintrag.Anzahl3, eintrag, person, csvWriter);
               }
            }
         }
      }

      /// <summary>
      /// Returns the time accounts of both formulas from the basic cache; Union drops an account
      /// found by both lookups.
      /// </summary>
      private IEnumerable<ts_DataTimeAccount> GetAccounts(ExportWageDataConfiguration configuration)
      {
         var useCalculatedAccounts =
            ts_evt.BasicCache.GetTimeAccountsByFormula(ts_DataTimeAccount.eFormula.__UrlaubOhneEntgelt).Union(
            ts_evt.BasicCache.GetTimeAccountsByFormula(ts_DataTimeAccount.eFormula.__Krankheitstage));
         return useCalculatedAccounts.ToList();
      }

      /// <summary>
      /// Loads the contracts of the period restricted to their main department within the given
      /// departments, with connection and address data preloaded. They are ordered by the sort key
      /// of the department each contract has in the period; a contract with no department there
      /// gets a null key.
      /// </summary>
      private IList<ts_DataContract> LoadContracts(ts_DataDepartment[] exportedDepartments, Zeitraum period)
      {
         var contractFilter = new ContractFilter
         {
            Period = period,
            Departments = exportedDepartments,
            OnlyMainDepartment = true,
            PreLoadingData = ContractFilter.PreLoading.ConnectionAndAddress
         };
         var contractsList = new ts_DataContract_C(ts_evt.aktConnection, contractFilter).OrderBy(n => n.GetContractDepartment(period)?.SortKey).ToList();
         return contractsList;
      }

      public WageExportProtocol GetProtocol()
      {
         return null;
      }

      public string GetFileName()
      {
         return null;
      }

      public void Configure(string configuration)
      {
         //do nothing
      }

      public string Id => this.GetVersionedName();
      [LocalizationRequired(false)]
      public string Name => "AbsentDataExport";

      [SuppressMessage("ReSharper", "UnassignedGetOnlyAutoProperty")]
      public string Description { get; }
      public string Version => "1.0";
      public string Revision => "0";
      public bool IsObsolete => false;
      [CanBeNull]
      public string ObsoleteDescription { get; }
   }
}
