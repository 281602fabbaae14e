/*
 * Writes the BSO wage file: a header record, one data record per row loaded by BsoLohnartDAL, and
 * a closing verify record built from all written rows. Rows are grouped by person. A person with a
 * negative personnel number goes into the protocol and the ExportError event, and none of their
 * rows are written. A running file number kept in a global setting names the file via GetFileName,
 * goes into the header, and is incremented after a run that was not cancelled. Cancel is checked
 * between persons and rows, and each run builds a fresh WageExportProtocol that GetProtocol
 * returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Export;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Export.BSO.Records;
using Jalbeno.Perso.Properties;
using Jalbeno.Framework;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Export;

namespace Jalbeno.Perso.Export.BSO
{
	public class BsoLohnartExporter : IWageDataExportProvider
	{
		/// <summary>
		/// The cancel flag is read and written only under m_synchRoot, so Cancel can be called
		/// while ExportData runs on another thread.
		/// </summary>
		private Boolean m_cancelling;
		/// <summary>
		/// Holds the protocol of the latest run. It is replaced at the start of each ExportData and
		/// is null before the first run.
		/// </summary>
		private WageExportProtocol m_protocol;

		public bool SupportsProgressNotification
		{
			get { return true; }
		}

		public bool SupportsCancellation
		{
			get { return true; }
		}

		public event ExportErrorEventHandler ExportError;
		public event ExportProgressEventHandler ExportProgressChanged;
		private Object m_synchRoot = new Object();

		private void OnExportError(String errorMessage)
		{
			var h = ExportError;
			if (h != null) {
				h(errorMessage);
			}
		}

		private void OnExportProgressChanged(String text, Int32 percent)
		{
			if (ExportProgressChanged != null) {
				ExportProgressChanged(text, percent);
			}
		}

		#region IWageDataExportProvider Members

		/// <summary>
		/// Only sets the flag. ExportData notices it at its next check: after loading, before each
		/// person, or before each row.
		/// </summary>
		public void Cancel()
		{
			lock (m_synchRoot) {
				m_cancelling = true;
			}
		}

		public bool IsCancelling
		{
			get {
				lock (m_synchRoot) {
					return m_cancelling;
				}
			}
			private set {
				lock (m_synchRoot) {
					m_cancelling = value;
				}
			}
		}

		public void ExportData(string fileName, ts_DataDepartment[] departments, YearMonth month)
		{
			// Resets the flag so that a Cancel from an earlier run does not stop this one.
			IsCancelling = false;
			m_protocol = new WageExportProtocol();

			OnExportProgressChanged(Resources.BsoLohnartExporter_ProgressText_LoadingData, 0);
			ICollection<BsoLohnartDaten> lohnarten = BsoLohnartDAL.LoadData(departments, month);
			if (IsCancelling) {
				return;
			}

			// 1 is the default passed to GetGlobalSetting for the file number.
			var headerData = new HeaderData {
				CashDay = month.FirstDay,
				FileNumber = ts_DataSetting_C.GetGlobalSetting("LohnExport.BSO", "FileNumber", 1)
			};

			// The file is opened with append false, so an existing file of that name is
			// overwritten. Returning early on cancel closes the file with only the lines written
			// so far and no verify record, and skips the file-number increment.
			using (var sw = new StreamWriter(fileName, false, Encoding.Default)) {
				sw.WriteLine(new BsoHeaderRecord(headerData).GetExportOutput());

				SetProtocolSummary(DateTime.Now, fileName, ts_evt.Security.User.UserName);

				// Pairs each record with a PersonData key built from its own person fields and
				// groups on that key, so one person's rows are written together.
				IEnumerable<IGrouping<PersonData, BsoLohnartDaten>> grouping = lohnarten.Select(d => new {
						key = new PersonData(d.PersonNo, d.PersonalNumber, d.PersonName),
						d = d
					}).GroupBy(a => a.key, a => a.d);
				VerifyData verifyData = new VerifyData();
				int count = 0;
				// Progress counts rows, not persons; for example, with 200 rows, 50 written gives
				// 25 percent.
				int all = lohnarten.Count;
				foreach (IGrouping<PersonData, BsoLohnartDaten> dienstLohnartenGroup in grouping) {
					if (IsCancelling) {
						return;
					}

					var pData = dienstLohnartenGroup.Key;
					OnExportProgressChanged(string.Format(Resources.BsoLohnartExporter_ProgressText_ExportingDataForPerson, pData.PersonName), (int) (100.0 * count / all));
					if (pData.PersonalNumber < 0) {
						string error = string.Format(Resources.BsoLohnartExporter_ErrorText_InvalidPersonnelNumber, pData.PersonName);
						AddErrorToProtocol(error);
						OnExportError(error);
						// Skipped rows still advance count, so later percentages stay on the same
						// row scale.
						count += dienstLohnartenGroup.Count();
						continue;
					}

					var personWageData = new WageExportProtocol.PersonWageData(pData);

					foreach (BsoLohnartDaten dienstLohnart in dienstLohnartenGroup) {
						if (IsCancelling) {
							return;
						}
						OnExportProgressChanged(string.Format(Resources.BsoLohnartExporter_ProgressText_ExportingDataForPerson, pData.PersonName), (int) (100.0 * ++count / all));
						personWageData.WageData.Add(new WageExportProtocol.WageData(dienstLohnart));
						// Each written row also feeds the totals that the verify record reports
						// after the loop.
						verifyData.UpdateVerifyInformation(dienstLohnart);
						sw.WriteLine(new BsoDataRecord(dienstLohnart).GetExportOutput());
					}

					AddPersonDataToProtocol(personWageData);
				}
				sw.WriteLine(new BsoVerifyRecord(verifyData).GetExportOutput());
			}
			// Runs only when the loop finished without cancellation, so the next export gets the
			// following number.
			ts_DataSetting_C.SetGlobalSetting("LohnExport.BSO", "FileNumber", headerData.FileNumber + 1);
		}

		public ExportResult ExportData(ExportWageDataConfiguration configuration)
		{
			// GetFileName reads the same setting that ExportData puts into the header, so the file
			// name and the header number match; for example, file number 7 gives "T0010007".
			var fnExport = GetFileName();
			var filename = Path.Combine(configuration.GetExportFolder().FullName, fnExport);
			ExportData(filename, configuration.ExportedDepartments, configuration.ExportedPeriod.Start);

			return new ExportResult { ExportedFiles = new[] { filename } };
		}

		private void AddPersonDataToProtocol(WageExportProtocol.PersonWageData personWageData)
		{
			m_protocol.PersonData.Add(personWageData);
		}

		private void AddErrorToProtocol(String error)
		{
			m_protocol.Summary.Errors.Add(error);
		}

		private void SetProtocolSummary(DateTime now, String fileName, String userName)
		{
			m_protocol.Summary.ExportDate = now;
			m_protocol.Summary.FileName = fileName;
			m_protocol.Summary.UserName = userName;
		}

		public WageExportProtocol GetProtocol()
		{
			return m_protocol;
		}

		public string GetFileName()
		{
			int fileNumber = ts_DataSetting_C.GetGlobalSetting("LohnExport.BSO", "FileNumber", 1);
			return "T001" + fileNumber.ToString("0000");
		}

		#endregion

		#region IConfigurable Members

		/// <summary>
		/// The configuration text is ignored.
		/// </summary>
		public void Configure(string configuration)
		{
		}

		#endregion

		#region IExportProvider Members

		public string Id
		{
			get { return this.GetVersionedName(); }
		}

		[LocalizationRequired(false)]
		public string Name
		{
			get { return "BSO"; }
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
			get { return "0"; }
		}

		public bool IsObsolete
		{
			get { return false; }
		}

		[CanBeNull]
		public string ObsoleteDescription
		{
			get { return null; }
		}

		#endregion
	}
}
