/*
 * Runs one SQL query that sums a month's time-account movements per person and report-column
 * heading for the given departments, and maps each row to a LohnartDatensatz. It includes only
 * columns that have a heading and are flagged for the wage journal, and only the four movement
 * types listed in zkType. Rows are ordered by PersonId and heading, which LohnartExporter relies
 * on to see where one person's rows end.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.Telvalix
{
	/// <summary>
	/// Loads per-person wage-type totals for one month for the RENVAREX export.
	/// </summary>
	internal static class LohnartDAL
	{
		/// <summary>
		/// Unlike the BSO query, this one has no contract or assignment date check, no absolute
		/// value and no zero-sum filter. Movement types are not grouped, so each person gets one
		/// summed row per heading, unit and export tag.
		/// </summary>
		internal static ICollection<LohnartDatensatz> LoadLohnarten(ts_DataDepartment[] abteilungen, YearMonth yearMonth)
		{
			String departmentIds = abteilungen.JoinToString(",", a => a.DepartmentId.ToString());
			var zkType = ((int)ts_DataZeitkontenMonat.zkMonatsZm.abgabe).ToString() + "," + ((int)ts_DataZeitkontenMonat.zkMonatsZm.manuell).ToString()
				+ "," + ((int)ts_DataZeitkontenMonat.zkMonatsZm.Verrechnung).ToString() + "," + ((int)ts_DataZeitkontenMonat.zkMonatsZm.Bereinigung).ToString();
			// {2} and {3} are enum values printed as integers. A column qualifies when its
			// InReport mask holds all wage-journal bits or equals the undefined value.
			var statement = String.Format(@"SELECT Persons.PersonnelNo, rs.HeaderText1, SUM(zkm.DataValue) AS Value, z.Unit,  
						Persons.PersonId, Persons.LastName, Persons.FirstName, z.ExportTag 
					FROM WorkAreas 
					INNER JOIN ContractDepartments AS vp ON vp.WorkAreaId = WorkAreas.WorkAreaId
					INNER JOIN Contracts AS v ON v.ContractId = vp.ContractId 
					INNER JOIN ContractTypes AS vv ON vv.ContractTypeId = v.ContractTypeId
					INNER JOIN RapportColumns AS rs ON rs.RapportId = vv.RapportId 
					INNER JOIN TimeAccounts AS z ON z.TimeAccountId = rs.TimeAccountId 
					INNER JOIN Persons on Persons.PersonId = v.PersonId 
					INNER JOIN ABZeitkontenMonat AS zkm ON (zkm.ContractId = v.ContractId AND zkm.TimeAccountId = z.TimeAccountId) 
				WHERE  WorkAreas.DepartmentId IN ({0})
				  AND zkm.YearMonth = {1}
				  AND zkm.ZmType IN ({4})
				  AND NOT rs.HeaderText1 IS NULL
				  AND ((rs.InReport & {2:d})={2:d} OR rs.InReport={3:d})
				GROUP BY Persons.PersonnelNo, rs.HeaderText1, z.Unit, 
				  Persons.PersonId, Persons.LastName, Persons.FirstName, z.ExportTag
				ORDER BY Persons.PersonId, rs.HeaderText1", departmentIds, yearMonth.Value,
				ts_DataRapportColumn.Reports.Lohnjournal, ts_DataRapportColumn.Reports.undefined, zkType);

			var dba = ts_evt.aktConnection;
			var lohndaten = new LinkedList<LohnartDatensatz>();

			Action<System.Data.Common.DbDataReader> action = reader => {
				while (reader.Read()) {
					var l = new LohnartDatensatz();
					l.Satzart = Satzart.Lohnarten;
					var persNoString = reader.IsDBNull(0) ? String.Empty : reader.GetString(0);
					long tmp = -1;
					// A null or non-numeric personnel number becomes -1, which LohnartExporter
					// logs as invalid.
					if (!long.TryParse(persNoString, out tmp)) {
						tmp = -1;
					}
					l.Personalnummer = tmp;
					l.Year = yearMonth.Year;
					l.Month = yearMonth.Month;
					// Every record is dated the last day of the export month.
					l.Day = yearMonth.GetLastDate().Day;
					// No null check is needed here because the query excludes null headings.
					l.HeaderText1 = reader.GetString(1);
					l.Betrag = reader.IsDBNull(2) ? 0.0 : reader.GetDouble(2);
					// Days, none, pieces and euros share one unit; any other value leaves Unit at
					// its default.
					switch ((ts_DataTimeAccount.zkEinheit) reader.GetInt32(3)) {
						case ts_DataTimeAccount.zkEinheit.PersTage:
						case ts_DataTimeAccount.zkEinheit.keine:
						case ts_DataTimeAccount.zkEinheit.Stk:
						case ts_DataTimeAccount.zkEinheit.Eur:
							l.Unit = Unit.TageBetrag;
							break;
						case ts_DataTimeAccount.zkEinheit.Std:
							l.Unit = Unit.Stunden;
							break;
					}
					l.PersonId = reader.GetInt32(4);
					l.PersName = (reader.IsDBNull(5) ? String.Empty : reader.GetString(5)).Add((reader.IsDBNull(6) ? String.Empty : reader.GetString(6)), ", ");
					// ExportTag becomes empty when null, so LohnartDatensatz.ToString can match it
					// without a null check.
					l.Tag = reader.IsDBNull(7) ? String.Empty : reader.GetString(7);
					lohndaten.AddLast(l);
				}
			};
			dba.ExecuteReader(statement, action);
			return lohndaten;
		}
	}
}
