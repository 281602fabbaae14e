/*
 * Loads the month's wage-type records through LohnartDAL and writes one file line per record that
 * has a valid personnel number and a nonzero amount. It tracks the current person while walking
 * the records in loaded order, logs each person with an invalid number once in ErrorLog, and skips
 * all of that person's records. Progress is reported per record, with a final 100 after the file
 * is closed.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;
using System.IO;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Export.Telvalix
{
	/// <summary>
	/// Writes the RENVAREX wage-type file and collects people with invalid personnel numbers.
	/// </summary>
	public partial class LohnartExporter
	{
		private readonly YearMonth m_exportMonat;

		private readonly ts_DataDepartment[] m_abteilungen;

		/// <summary>
		/// Replaced by each ExportToFile call.
		/// </summary>
		private ICollection<LohnartDatensatz> m_data;
		private StringBuilder m_errorLog;
		/// <summary>
		/// PersonIds already logged as invalid, so their remaining records are skipped without
		/// another log entry.
		/// </summary>
		private HashSet<Int32> m_badPersonIds;

		public event ExportProgressEventHandler ExportProgressChanged;

		/// <summary>
		/// Null until ExportToFile has run, and rebuilt on each call.
		/// </summary>
		public StringBuilder ErrorLog
		{
			get { return m_errorLog; }
		}

		public void ExportToFile(String fileName)
		{
			LoadData();
			m_errorLog = new StringBuilder(256);
			m_badPersonIds = new HashSet<Int32>();

			PersonInfo currentPersonInfo = new PersonInfo();
			using (var sw = new StreamWriter(fileName, false, Encoding.Default)) {
				int all = m_data.Count;
				int count = 0;
				foreach (var lohnartDatensatz in m_data) {
					count++;
					// Integer percent per record; for example, record 3 of 7 gives 42.
					int progress = (count*100)/all;
					OnExportProgressChanged(null, progress);
					var personId = lohnartDatensatz.PersonId;
					if (m_badPersonIds.Contains(personId)) {
						continue;
					}

					// Person changes are seen only between consecutive records, which relies on
					// LohnartDAL ordering by PersonId.
					if (currentPersonInfo.PersonId != lohnartDatensatz.PersonId) {
						currentPersonInfo.PersonId = lohnartDatensatz.PersonId;
						if (lohnartDatensatz.Personalnummer < 0) {
							m_errorLog.AppendLine(lohnartDatensatz.PersName);
							m_errorLog.AppendLine(Properties.Resources.LohnartExporter_InvalidPersonellNumber);
							m_errorLog.AppendLine();
							currentPersonInfo.Personalnummer = null;
							m_badPersonIds.Add(personId);
						}
						else {
							currentPersonInfo.Personalnummer = lohnartDatensatz.Personalnummer;
						}
					}

					// Zero amounts are dropped even for persons with a valid number.
					if (currentPersonInfo.Personalnummer != null && lohnartDatensatz.Betrag != 0.0) {
						sw.WriteLine(lohnartDatensatz.ToString());
					}
				}
			}
			OnExportProgressChanged(null, 100);
		}

		private struct PersonInfo
		{
			public int PersonId { get; set; }
			public long? Personalnummer { get; set; }
		}

		private void LoadData()
		{
			m_data = LohnartDAL.LoadLohnarten(m_abteilungen, m_exportMonat);
		}
		public void OnExportProgressChanged(String text, int percent)
		{
			var h = ExportProgressChanged;
			if (h != null) {
				h(text, percent);
			}
		}
	}
}
