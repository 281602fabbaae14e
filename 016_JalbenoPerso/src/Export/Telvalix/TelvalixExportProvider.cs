/*
 * Produces the two RENVAREX files for one export in the configured folder: the wage-type file from
 * LohnartExporter and the roster file from DienstExporter. Both exporters report progress through
 * one handler with a fixed text, so the percentage restarts at 0 for the second file. Their error
 * logs are gathered in m_log and raised as a single ExportError after both files are written. The
 * export counts as provisional, with a suffix added to both file names, when any exported
 * department's MAYearMonth is before the export month.
 */
using System;
using System.Text;
using System.Linq;
using Jalbeno.Core.Export;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Perso;
using System.IO;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;
using Jalbeno.Export;

namespace Jalbeno.Perso.Export.Telvalix
{
	/// <summary>
	/// Implementierung eines Exportmoduls für die Übertragung an ein Lohn- und Gehaltsabrechnungssystem.
	/// </summary>
	public class TelvalixExportProvider : IWageDataExportProvider
	{
		/// <summary>
		/// Placeholders are the month as 2 digits, the year as 4, the export day as yyyyMMdd, and
		/// the optional provisional suffix; for example, month 3 gives "414_2003_03" followed by
		/// the year.
		/// </summary>
		private const string DpFilenamePattern = "414_2003_{0:00}{1:0000}_{2:yyyyMMdd}{3}.asc";
		private const string LohnartFilenamePattern = "414_2010_{0:00}{1:0000}_{2:yyyyMMdd}{3}.asc";
		private const String IsProvisionalFilenameSuffix = "_Vorlaeufig";

		/// <summary>
		/// Collects both exporters' error logs for one ExportData call and is reset at its start.
		/// </summary>
		private StringBuilder m_log;

		private String ExportRosterData(DirectoryInfo exportDirectory, ts_DataDepartment[] departments, YearMonth month, Boolean isProvisional)
		{
			var filename = Path.Combine(exportDirectory.FullName, String.Format(DpFilenamePattern, month.Month, month.Year, DateTime.Now, isProvisional ? IsProvisionalFilenameSuffix : String.Empty));

			var exporter = new DienstExporter(departments, month);
			exporter.ExportProgressChanged += exporter_ExportProgressChanged;
			exporter.ExportToFile(filename);
			// Adds the heading and error text only when the exporter logged something.
			if (exporter.ErrorLog != null && exporter.ErrorLog.Length > 0) {
				m_log.AppendLine(Resources.TelvalixExportProvider_RosterDataLogHeader).AppendLine(exporter.ErrorLog.ToString());
			}
			return filename;
		}

		/// <summary>
		/// Ignores the exporters' own text and replaces it with one fixed text.
		/// </summary>
		private void exporter_ExportProgressChanged(string text, int percent)
		{
			OnExportProgressChanged(percent, Resources.TelvalixExportProvider_ProgressText_WriteData);
		}

		private String ExportWageData(DirectoryInfo exportDirectory, ts_DataDepartment[] departments, YearMonth month, Boolean isProvisional)
		{
			OnExportProgressChanged(0, Resources.TelvalixExportProvider_ProgressText_DataIsLoading);
			var exporter = new LohnartExporter(departments, month);
			exporter.ExportProgressChanged += exporter_ExportProgressChanged;
			var filename = Path.Combine(exportDirectory.FullName, String.Format(LohnartFilenamePattern, month.Month, month.Year, DateTime.Now, isProvisional ? IsProvisionalFilenameSuffix : String.Empty));
			exporter.ExportToFile(filename);
			if (exporter.ErrorLog != null && exporter.ErrorLog.Length > 0) {
				m_log.AppendLine(Resources.TelvalixExportProvider_WageDataLogHeader).AppendLine(exporter.ErrorLog.ToString());
			}
			return filename;
		}

		private void OnExportProgressChanged(Int32 percent, String text)
		{
			var h = ExportProgressChanged;
			if (h != null) {
				h.Invoke(text, percent);
			}
		}

		private void OnExportError(String errorMessage)
		{
			ExportErrorEventHandler h = ExportError;
			if (h != null) {
				h(errorMessage);
			}
		}



		#region IWageDataExportProvider Members

		public bool SupportsProgressNotification
		{
			get { return true; }
		}

		public bool SupportsCancellation
		{
			get { return false; }
		}

		public event ExportErrorEventHandler ExportError;

		public event ExportProgressEventHandler ExportProgressChanged;

		public void Cancel()
		{
		}

		public bool IsCancelling
		{
			get { return false; }
		}

		/// <summary>
		/// Not supported by this provider; callers have to use the configuration overload.
		/// </summary>
		public void ExportData(string fileName, ts_DataDepartment[] departments, YearMonth month)
		{
			throw new NotSupportedException();
		}

		public ExportResult ExportData(ExportWageDataConfiguration configuration)
		{
			// Only the start of the exported period is used as the export month.
			var isProvisional = configuration.ExportedDepartments.Any(d => d.MAYearMonth < configuration.ExportedPeriod.Start);
			var exportDirectory = configuration.GetExportFolder();
			m_log = new StringBuilder();
			// Writes the wage file before the roster file, and ExportedFiles lists them in that
			// order.
			var fn1 = ExportWageData(exportDirectory, configuration.ExportedDepartments, configuration.ExportedPeriod.Start, isProvisional);
			var fn2 = ExportRosterData(exportDirectory, configuration.ExportedDepartments, configuration.ExportedPeriod.Start, isProvisional);
			String errorMessage = m_log.ToString();
			// An empty log raises no error event.
			if (errorMessage.Length > 0) {
				OnExportError(errorMessage);
			}

			return new ExportResult { ExportedFiles = new[] { fn1, fn2 } };
		}

		/// <summary>
		/// No protocol is kept, so this returns null, and GetFileName is empty because file names
		/// come from the patterns.
		/// </summary>
		public WageExportProtocol GetProtocol()
		{
			return null;
		}

		public string GetFileName()
		{
			return String.Empty;
		}

		#endregion

		#region IConfigurable Members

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
			get { return "RENVAREX"; }
		}

		public string Description
		{
			get { return null; }
		}

		public string Version
		{
			get { return "1"; }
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
