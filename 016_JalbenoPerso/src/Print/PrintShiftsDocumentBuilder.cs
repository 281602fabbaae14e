/*
 * Builds a printable shift report from duty roster data. CreateDocument stores its filter
 * arguments in fields and then calls GetData, which reads those fields to build the roster filter,
 * so the assignments must come first. The returned duty days are grouped by contract department.
 * Each group adds a bold person-name line, a seven-column table with one row per day, a sum row
 * and a blank line, and a default footer closes the document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using ts_Convert = Jalbeno.Framework.Tools.ts_Convert;

namespace Jalbeno.Perso.Print
{
	public class PrintShiftsDocumentBuilder
	{
		public static string Caption => Properties.Resources.PrintShifts_Caption;

		private WorkShiftsFilter m_workShiftFilter;
		private bool m_onlyWithWorkingtime;
		private IList<ts_DataTimeAccount> m_accounts;
		private IList<DayOfWeek> m_weekdays;
		private decimal m_winWorkingHours;
		/// <summary>
		/// Supplies the period and contracts for GetData and the caption, selection description and
		/// period text for the header.
		/// </summary>
		private RalviViaDocumentParameter m_parameter;
		private bool m_weekdayOrHoliday;
		/// <summary>
		/// The arbeitszeit list becomes the filter's time accounts, and minWorkingHours is passed
		/// on as the filter's minimum working time.
		/// </summary>
		public TsDocument CreateDocument( RalviViaDocumentParameter parameter, WorkShiftsFilter workShiftFilter, bool onlyWithWorkingtime, IList<ts_DataTimeAccount> arbeitszeit, IList<DayOfWeek> weekdays, decimal minWorkingHours, bool weekdayOrHoliday)
		{
			m_onlyWithWorkingtime = onlyWithWorkingtime;
			m_workShiftFilter = workShiftFilter;
			m_accounts = arbeitszeit;
			m_weekdays = weekdays;
			m_winWorkingHours = minWorkingHours;
			m_weekdayOrHoliday = weekdayOrHoliday;
			m_parameter = parameter;

			var document = new TsDocument();
			var data = GetData( m_parameter.Period.Period, m_parameter.Contracts );

			TsDocumentTools.AddHeader( document, m_parameter.Caption.AddWithSpace(m_parameter.DescriptionOfSelection), m_parameter.Period.ToString() );

			// Groups follow the order of the department key's SortKey, and each group yields one
			// table.
			var contractsGroupByContractDepartment = data.GroupBy( n => n.ContractDepartment ).OrderBy( c => c.Key.SortKey );

			foreach( var contractGroup in contractsGroupByContractDepartment )
			{
				document.Elements.Add( new TextElement( document, contractGroup.Key.Contract.PersonName ) { Format = new TsFormat { Font=DefaultReportFonts.DefaultBoldFont } } );
				// The row count is the number of days plus one header row, and the sum row is
				// appended later with AddNewRow.
				var table = new TableElement( document, 7, contractGroup.Count() + 1 ) { Format = { Font = DefaultReportFonts.DefaultTableFont } };
				TsDocumentTools.SetDefaultBorder( table );

				table.Rows[ 0 ].Format.BackColor = Color.LightGray;
				table.Rows[0].Cells[0].Text = Properties.Resources.PrintShifts_ColumnDay_Caption;
				table.Rows[0].Cells[1].Text = Properties.Resources.PrintShifts_ColumnDate_Caption;
				table.Rows[0].Cells[2].Text = Properties.Resources.PrintShifts_ColumnShift1_Caption;
				table.Rows[0].Cells[3].Text = Properties.Resources.PrintShifts_ColumnShift2_Caption;
				table.Rows[0].Cells[4].Text = Properties.Resources.PrintShifts_ColumnShift3_Caption;
				table.Rows[0].Cells[5].Text = Properties.Resources.PrintShifts_ColumnHours_Caption;
				table.Rows[0].Cells[6].Text = Properties.Resources.PrintShifts_ColumnNote_Caption;
				table.Cols[ 0 ].ColWidth = 10;
				table.Cols[ 1 ].ColWidth = 23;
				table.Cols[ 2 ].ColWidth = 27;
				table.Cols[ 3 ].ColWidth = 27;
				table.Cols[ 4 ].ColWidth = 27;
				table.Cols[ 5 ].ColWidth = 15;
				TsDocumentTools.ExtendLAstColToPaperWith( table );

				// ix starts at 0 and is incremented before each use, so the first day lands in row
				// 1 below the header.
				var ix = 0;
				var sumMin = 0;
				foreach( var day in contractGroup )
				{
					ix++;
					table.Rows[ix].Cells[0].Text = day.Date.ToString("ddd");
					table.Rows[ix].Cells[1].Text = day.Date.ToString("d");
					table.Rows[ix].Cells[2].Text = day.GetWorkShift(ts_Schicht.Früh).DisplayString;
					table.Rows[ix].Cells[3].Text = day.GetWorkShift(ts_Schicht.Spät).DisplayString;
					table.Rows[ix].Cells[4].Text = day.GetWorkShift(ts_Schicht.Nacht).DisplayString;
					table.Rows[ix].Cells[5].Text = day.TotalWorkingMinutes.MinutesToHour().ToString("N2");
					// Raw minutes are summed so the total is converted to hours once instead of
					// adding rounded hour values.
					sumMin += day.TotalWorkingMinutes;
					table.Rows[ix].Cells[5].Format.HorizontalAlignment = HAlign.Right;
					table.Rows[ix].Cells[6].Text = day.GetShiftNotesSummary(" ");
				}

				// After the loop ix equals the day count, so the new row sits at index count + 1
				// and ix - 1 is the day count. For example, 5 days give ix = 6 and the label shows
				// 5.
				ix++;
				table.AddNewRow();
				// Spans the day, date and three shift columns, leaving the hours column for the
				// total.
				table.Rows[ix].Cells[ 0 ].ColSpan = 5;
				table.Rows[ix].Cells[ 0 ].Text = string.Format( Properties.Resources.PrintShifts_SumDays, ix - 1 );
				table.Rows[ix].Cells[ 5 ].Text = sumMin.MinutesToHour().ToString("N2");
				table.Rows[ix].Cells[ 5 ].Format.HorizontalAlignment = HAlign.Right;

				document.Elements.Add( table );
				document.Elements.Add( new TextElement( document, "\n" ) );

			}
			document.SetDefaultFooter();

			return document;
		}

		private IEnumerable<DutyDay> GetData(Zeitraum period, IList<ts_DataContract> contracts)
		{
			// NoEmpty is set on the filter, and the minimum hours are cast to double for
			// ts_Convert.Hour2Int before being assigned as MinWorkingMinutes. The roster type is
			// fixed to the one returned by GetArbeitsplan.
			var PlanContracts = new ts_DataDutyRoster_C(ts_evt.aktConnection,
				new DienstplanFilter(period) {
					Contracts = contracts, TimeAccounts = m_accounts, FilterWorkShiftsFilter = m_workShiftFilter, NoEmpty = true, TimeAccountsOnlyWithWorkingtime = m_onlyWithWorkingtime, MinWorkingMinutes = ts_Convert.Hour2Int( (double)m_winWorkingHours ), Weekdays = m_weekdays, WeekdayOrHoliday = m_weekdayOrHoliday, DutyRosterType = ts_DataRosterType_C.GetArbeitsplan() });

			var data = PlanContracts.GetDutyDays();
			return data;
		}
	}
}
