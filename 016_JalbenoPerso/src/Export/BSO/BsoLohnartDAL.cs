/*
 * Reads one month's wage-type totals for the BSO export with a single SQL query and turns each
 * result row into a BsoLohnartDaten record. The query joins the given departments' work areas to
 * contracts, report columns, time accounts, persons and monthly time-account movements, and keeps
 * only columns flagged for the wage journal. A contract lookup, loaded before the query runs,
 * supplies each record's cost center. Records come back in reader order in a linked list, which
 * BsoLohnartExporter then groups by person.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.BSO
{
	internal static class BsoLohnartDAL
	{
		internal static ICollection<BsoLohnartDaten> LoadData(ts_DataDepartment[] departments, YearMonth month)
		{
			var dba = ts_evt.aktConnection;

			// Builds the comma-separated id list for the IN clause; for example, departments 4 and
			// 9 give "4,9".
			var departmentsList = departments.JoinToString(",", d => d.DepartmentId.ToString());

			// Includes standing orders and hour and time settlements besides the four types used
			// by RENVAREX.
			var zkType = ((int) ts_DataZeitkontenMonat.zkMonatsZm.abgabe).ToString() + "," + ((int) ts_DataZeitkontenMonat.zkMonatsZm.manuell).ToString()
				+ "," + ((int) ts_DataZeitkontenMonat.zkMonatsZm.Verrechnung).ToString() + "," + ((int) ts_DataZeitkontenMonat.zkMonatsZm.Bereinigung).ToString()
				+ "," + ((int) ts_DataZeitkontenMonat.zkMonatsZm.dauerauftrag).ToString() + "," + ((int) ts_DataZeitkontenMonat.zkMonatsZm.StdAbrechnung).ToString()
				+ "," + ((int) ts_DataZeitkontenMonat.zkMonatsZm.Zeitabrechnung).ToString();

			// These movement types have their group sums reported as absolute values by the CASE
			// in the SELECT, as do the formula codes listed there.
			var zkTypeFormel = ((int) ts_DataZeitkontenMonat.zkMonatsZm.dauerauftrag).ToString() + "," + ((int) ts_DataZeitkontenMonat.zkMonatsZm.StdAbrechnung).ToString()
				+ "," + ((int) ts_DataZeitkontenMonat.zkMonatsZm.Zeitabrechnung).ToString();

			// Loads the contracts for the export month in the given departments, limited to main
			// departments and keyed by ContractId so each result row can find its cost center.
			// ToDictionary throws if the filter returns the same ContractId twice.
			var trafo =  new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter {
				Period = month.GetZeitraum(),
				Departments = departments,
				OnlyMainDepartment = true
			}).ToDictionary(n => n.ContractId);

			// Placeholders are {0} department ids, {1} month value, {2} and {3} the wage-journal
			// and undefined report flags printed as integers, {4} all movement types and {5} the
			// absolute-value subset. A column counts when its InReport mask holds every
			// wage-journal bit or equals the undefined value. Grouping includes ContractId and
			// ZmType, so one person can yield several rows for the same report column, one per
			// contract and movement type. HAVING drops groups that sum to zero.
			String statement = String.Format(@"
				SELECT
					[Persons].[PersonnelNo], RS.RapportColumnId,
					CASE WHEN [zkm].[ZmType] IN ({5}) OR [z].Formel IN (3010, 3013, 2020) THEN abs(sum([zkm].[DataValue])) ELSE sum(zkm.DataValue) END AS Value,
					[z].[Unit], [Persons].[PersonId], [Persons].[LastName], [Persons].[FirstName], [v].[ContractId], zkm.ZmType
				FROM [WorkAreas] 
					INNER JOIN [ContractDepartments] AS [vp] ON [vp].[WorkAreaId] = [WorkAreas].[WorkAreaId] 
					INNER JOIN [Contracts] AS [v] ON [v].[ContractId] = [vp].[ContractId] 
					INNER JOIN [ContractTypes] AS [vv] ON [vv].[ContractTypeId] = [v].[ContractTypeId] 
					INNER JOIN RapportColumns AS rs ON rs.RapportId = vv.RapportId 
					INNER JOIN [TimeAccounts] AS [z] ON [z].[TimeAccountId] = [rs].[TimeAccountId] 
					INNER JOIN [Persons] on [Persons].[PersonId] = [v].[PersonId] 
					INNER JOIN [ABZeitkontenMonat] AS [zkm] ON ( 
						[zkm].[ContractId] = [v].[ContractId] AND [zkm].[TimeAccountId] = [z].[TimeAccountId] 
					) 
				WHERE
					[WorkAreas].[DepartmentId] IN({0})
					AND [zkm].[YearMonth]={1}
					AND [zkm].[ZmType] IN ({4})
					AND (([rs].[InReport] & {2:d})={2:d} OR [rs].[InReport]={3:d}) 
					AND IsMainWorkArea = 1
					/*[StartDate] und [EndDate] werden in Integer konvertiert, um mit [YearMonth] vergleichbar zu sein. Sollte ein datavalue null sein, wird für StartDate der Minimal- und für EndDate der Maximalwert genommen*/
					AND [zkm].[YearMonth] BETWEEN
							COALESCE(CONVERT(int, CONVERT(varchar(6), [v].[StartDate], 112)), 0) 
						AND COALESCE(CONVERT(int, CONVERT(varchar(6), [v].[EndDate], 112)), 999999)
					AND {1} BETWEEN
						COALESCE(CONVERT(int, CONVERT(varchar(6), [vp].[StartDate], 112)), 0) 
						AND COALESCE(CONVERT(int, CONVERT(varchar(6), [vp].[EndDate], 112)), 999999)
				GROUP BY [Persons].[PersonnelNo], RS.RapportColumnId, [z].[Unit], 
					[Persons].[PersonId], [Persons].[LastName], [Persons].[FirstName], [z].Formel, [v].[ContractId], zkm.ZmType
				HAVING SUM([zkm].[datavalue]) <> 0 ", departmentsList, month.Value,
				ts_DataRapportColumn.Reports.Lohnjournal, ts_DataRapportColumn.Reports.undefined, zkType, zkTypeFormel);

			var lohndaten = new LinkedList<BsoLohnartDaten>();

			Action<System.Data.Common.DbDataReader> a = reader => {
				while (reader.Read()) {
					var dienstLohnart = new BsoLohnartDaten();
					dienstLohnart.Satzart = BsoSatzart.Lohnartendaten;
					
					// A null or non-numeric personnel number becomes -1, which BsoLohnartExporter
					// reports as invalid before skipping that person.
					var persNo = reader.IsDBNull(0) ? String.Empty : reader.GetString(0);
					Int64 tmp = -1;
					if (!Int64.TryParse(persNo, out tmp)) {
						tmp = -1;
					}

					dienstLohnart.PersonalNumber = tmp;
					dienstLohnart.RapportColumnId = reader.GetInt32(1);
					dienstLohnart.Betrag = reader.IsDBNull(2) ? 0.0 : reader.GetDouble(2);
					ts_DataContract contract;
					// Column 7 is the ContractId. When that contract is missing from trafo or has
					// no cost center, CostCenter keeps its default.
					if (trafo.TryGetValue(reader.GetInt32(7), out contract)
						&& contract.CostCenter != null) {
						dienstLohnart.CostCenter = contract.CostCenter;
					}
					// Unlike RENVAREX, counts and euros get their own Euro unit here.
					switch ((ts_DataTimeAccount.zkEinheit) reader.GetInt32(3)) {
						// Any unit value not listed in these cases leaves Unit at the
						// BsoLohnartDaten default.
						case ts_DataTimeAccount.zkEinheit.PersTage:
						case ts_DataTimeAccount.zkEinheit.keine:
							dienstLohnart.Unit = BsoUnit.Tage;
							break;
						case ts_DataTimeAccount.zkEinheit.Stk:
						case ts_DataTimeAccount.zkEinheit.Eur:
							dienstLohnart.Unit = BsoUnit.Euro;
							break;
						case ts_DataTimeAccount.zkEinheit.Std:
							dienstLohnart.Unit = BsoUnit.Stunden;
							break;
					}

					dienstLohnart.PersonId = reader.GetInt32(4);
					// Builds the name from last name and first name through the Add extension with
					// ", "; a null name column counts as empty.
					dienstLohnart.PersName = (reader.IsDBNull(5) ? String.Empty : reader.GetString(5)).Add((reader.IsDBNull(6) ? String.Empty : reader.GetString(6)), ", ");
					// Compares year and month with the settlement cut-off: months
					// up to it get key '2', later ones 'N'.
					if (month.Year < ts_evt.VerrechnungsErhaltenBis.Year
						|| (month.Year == ts_evt.VerrechnungsErhaltenBis.Year && month.Month <= ts_evt.VerrechnungsErhaltenBis.Month)) {
						// For example, with a cut-off in month 6 of year Y, month 6 of Y gets '2',
						// month 7 of Y gets 'N', and any month of an earlier year gets '2'.
						dienstLohnart.Verrechnungsschluessel = '2';
					}
					else {
						dienstLohnart.Verrechnungsschluessel = 'N';
					}
					lohndaten.AddLast(dienstLohnart);
				}
			};
			// The callback fills lohndaten while the reader is open, and the list is returned once
			// ExecuteReader comes back.
			dba.ExecuteReader(statement, a);
			return lohndaten;
		}
	}
}
