/*
 * Builds a printable document with one page per person, each holding a table of the selected time
 * accounts with entitlement, planned and difference columns plus a bold sum row. The public
 * CreateDocument keeps only the accounts flagged true in the settings. It configures a resolved
 * UrlaubsReportData with them to fetch per-person data, and loads entitlement values per contract.
 * The private CreateDocument then walks the persons and lets CreatePage render each table.
 * m_settings is stored by the public entry and read again by CreatePage, so that entry must run
 * first.
 */
namespace Jalbeno.Perso.Print
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using DataClasses;
	using DataClasses.Global;
	using Core;
	using DataClasses.Perso;
	using DataClasses.Personal;
	using Framework.C5;
	using Framework.Document;
	using Framework.Enums;
	using Framework.Extensions;
	using Framework.Tools;
	using Report;
	using Resources = Jalbeno.Perso.Properties.Resources;

	public partial class AbsencesAccountsReportBuilder
	{
		/// <summary>
		/// Set at the start of the public CreateDocument; CreatePage re-reads its Accounts to pick
		/// and order the table rows.
		/// </summary>
		private AbsencesAccountsReportSettingsModel m_settings;

		public static string Caption
		{
			get
			{
				return Resources.AbsencesAccountsReport_Name;
			}
		}

		public TsDocument CreateDocument(RalviViaDocumentParameter parameter, AbsencesAccountsReportSettingsModel settings)
		{
			this.m_settings =  settings;

			// Keeps only keys whose flag is true, e.g. {A: true, B: false} yields [A]; CreatePage
			// applies the same filter, so both see the same account set.
			var accounts = m_settings.Accounts.Where(kvp => kvp.Value).Select(kvp => kvp.Key).ToList();

			var urlaubsData = DependencyHelper.Resolve<UrlaubsReportData>();
			var urlaubSettings = new UrlaubReportSettings
			{
				ShowEmptyEntries = true
			};
			urlaubSettings.TimeAccounts.AddRange(accounts);
			urlaubsData.Settings = urlaubSettings;

			// Each returned person carries a contract (Vetrag) and per-account Summen, which
			// become the planned column.
			var data = urlaubsData.FetchData(parameter.Contracts, parameter.Period.Period, m_settings.UseBrokenCountAlgorithm);
			var timeAccountData = LoadTimeAccountData(parameter.Period.Period, parameter.Contracts, accounts);
			return this.CreateDocument(parameter.Period.Period, data, timeAccountData);
		}

		/// <summary>
		/// Groups contracts by the department of their contract department in the period and drops
		/// groups whose key is null, so such contracts get no entry and show an entitlement of 0.
		/// Each group is loaded twice through the overload: SUM-formula accounts with eFormula.SUM,
		/// all others with MonthlyRevenue. The shared dictionary is passed in and returned.
		/// </summary>
		private static Dictionary<ts_DataContract, Dictionary<ts_DataTimeAccount, double>> LoadTimeAccountData(Zeitraum period, IEnumerable<ts_DataContract> contracts, List<ts_DataTimeAccount> accounts)
		{
			var contractDepartmentCount = new Dictionary<ts_DataContract, Dictionary<ts_DataTimeAccount, double>>();

			var allContractsWithDepartment = contracts.GroupBy(c => c.GetContractDepartment(period)?.WorkArea.Department).Where(n => n.Key != null);
			foreach (var departmentContracts in allContractsWithDepartment)
			{
				var contractsInDepartment = departmentContracts.ToList();
				// Both account lists are rebuilt per department although they do not depend on it.
				var summedAccounts = accounts.Where(a => a.Formula == ts_DataTimeAccount.eFormula.SUM).ToList();//SummierterZeitstand
				LoadTimeAccountData(period, summedAccounts, ts_DataTimeAccount.eFormula.SUM, departmentContracts.Key, contractsInDepartment, contractDepartmentCount);
				var monthlyAccounts = accounts.Where(a => a.Formula != ts_DataTimeAccount.eFormula.SUM).ToList();
				LoadTimeAccountData(period, monthlyAccounts, ts_DataTimeAccount.eFormula.MonthlyRevenue, departmentContracts.Key, contractsInDepartment, contractDepartmentCount);
			}
			return contractDepartmentCount;
		}

        /// <summary>
        /// Emits one page per person in the order given by personData; an empty sequence yields a
        /// document with only the footer set.
        /// </summary>
        private TsDocument CreateDocument(Zeitraum period, IEnumerable<UrlaubsReportData.Person> personData, Dictionary<ts_DataContract, Dictionary<ts_DataTimeAccount, double>> timeAccountData)
		{
		    var document = new TsDocument();
		    var first = true;
			foreach (UrlaubsReportData.Person person in personData)
			{
				// The break goes before every page except the first, so no blank trailing page
				// appears.
				if (!first)
				{
					var pageBreak = new PageBreakElement(document, false, null);
					document.Elements.Add(pageBreak);	
				}
			    // May be null for a contract that had no department; CreatePage checks for that.
			    var timeAccountValues = timeAccountData.GetOrDefault(person.Vetrag);

				this.CreatePage(document, person, period, timeAccountValues);
				first = false;
			}

			document.SetDefaultFooter();
			return document;
		}

		/// <summary>
		/// Adds a header with the person's full name and the period, then a four-column table: a
		/// bold gray header row, one row per selected account sorted by name, and a sum row.
		/// </summary>
		private void CreatePage(TsDocument document, UrlaubsReportData.Person personData, Zeitraum period, Dictionary<ts_DataTimeAccount, double> timeAccountData)
		{
			TsDocumentTools.AddHeader(document, string.Format(Resources.AbsencesAccountsReport_PageHeader, personData.Vetrag.Person.Fullname), period.ToString());
			document.Elements.Add(new TextElement(document, "\r\n"));

			// Column widths 40/30/30/30 match the account name and the three numeric columns.
			var tCols = 4;
			var table1 = new TableElement(document, tCols);

			TsDocumentTools.SetDefaultBorder(table1);
			
			table1.Cols[0].ColWidth = 40;
			table1.Cols[1].ColWidth = 30;
			table1.Cols[2].ColWidth = 30;
			table1.Cols[3].ColWidth = 30;

			var row1 = table1.AddNewRow();
			table1.Rows[0].Format.BackColor = Color.LightGray;

			var headerTAccType = new TextElement(document, Resources.AbsencesAccountsReport_Account);
			headerTAccType.Format.Font = new Font(headerTAccType.Format.Font, FontStyle.Bold);
			var headerEntitlement = new TextElement(document, Resources.AbsencesAccountsReport_Entitlement);
			headerEntitlement.Format.Font = new Font(headerEntitlement.Format.Font, FontStyle.Bold);
			var headerPlanned = new TextElement(document, Resources.AbsencesAccountsReport_Planned);
			headerPlanned.Format.Font = new Font(headerPlanned.Format.Font, FontStyle.Bold);
			var headerDifference = new TextElement(document, Resources.AbsencesAccountsReport_Difference);
			headerDifference.Format.Font = new Font(headerDifference.Format.Font, FontStyle.Bold);

			row1.Cells[0].ChildElements.Add(headerTAccType);
			row1.Cells[1].ChildElements.Add(headerEntitlement);
			row1.Cells[2].ChildElements.Add(headerPlanned);
			row1.Cells[3].ChildElements.Add(headerDifference);


			double sumEntitlement = 0;
			double sumPlanned = 0;
            double sumDifference = 0;

			foreach (var timeAccountType in m_settings.Accounts.Where(kvp => kvp.Value).Select(kvp => kvp.Key).OrderBy(a => a.Name))
			{
				var timeAccountName = timeAccountType.Name;

				// A missing dictionary or account both count as 0 entitlement.
				var entitlement = timeAccountData == null ? 0 : timeAccountData.GetOrDefault(timeAccountType, 0);
				var planned = personData.Summen.GetOrDefault(timeAccountType, 0);
				if (timeAccountType.Formula == ts_DataTimeAccount.eFormula.Missing) planned *= -1; // Invert format formula only for visualization
				// Difference is computed before any unit conversion, e.g. entitlement 20 and
				// planned 12 give 8; for a Missing account with planned 5, planned becomes -5 and
				// the difference 25.
				var difference = entitlement - planned;
                // Minute-based accounts not measured in days have all three values converted with
                // MinutesToHour, so the row shows one unit.
                if (timeAccountType.IsMinute && timeAccountType.Unit != ts_DataTimeAccount.zkEinheit.Tage)
				{
					entitlement = entitlement.MinutesToHour();
					planned = planned.MinutesToHour();
					difference = difference.MinutesToHour();
				}

				var row = table1.AddNewRow();
				var format = new TsFormat { Font =  DefaultReportFonts.DefaultTableFont };

				var textElement1 = new TextElement(document, timeAccountName) {Format = {Font = DefaultReportFonts.DefaultTableFont}};

				// "0.##" prints at most two decimals without trailing zeros: 7.5 gives "7.5", 8
				// gives "8".
				var textElement2 = new TextElement(document, entitlement.ToString("0.##")) {Format = format};
				var textElement3 = new TextElement(document, planned.ToString("0.##")) {Format = format};
				var textElement4 = new TextElement(document, difference.ToString("0.##")) {Format = format};
				
				row.Cells[0].ChildElements.Add(textElement1);

				row.Cells[1].ChildElements.Add(textElement2);
				row.Cells[1].Format.HorizontalAlignment = HAlign.Center;

				row.Cells[2].ChildElements.Add(textElement3);
				row.Cells[2].Format.HorizontalAlignment = HAlign.Center;

				row.Cells[3].ChildElements.Add(textElement4);
				row.Cells[3].Format.HorizontalAlignment = HAlign.Center;

				// Sums accumulate the values after conversion, i.e. what each row displays.
				sumEntitlement += entitlement;
				sumPlanned += planned;
                sumDifference += difference;
			}

			// The totals row uses bold text and the same centred alignment as the data cells.
			var sumRow = table1.AddNewRow();
			var sum = new TextElement(document, Resources.AbsencesAccountsReport_Sum) { Format = { Capitalized = true } };
			sum.Format.Font = new Font(sum.Format.Font, FontStyle.Bold);

			var sumEntitlementTextElement = new TextElement(document, sumEntitlement.ToString("0.##"));
			sumEntitlementTextElement.Format.Font = new Font(sumEntitlementTextElement.Format.Font, FontStyle.Bold);

			var sumPlannedTextElement = new TextElement(document, sumPlanned.ToString("0.##"));
			sumPlannedTextElement.Format.Font = new Font(sumPlannedTextElement.Format.Font, FontStyle.Bold);

			var sumDifferenceTextElement = new TextElement(document, sumDifference.ToString("0.##"));
			sumDifferenceTextElement.Format.Font = new Font(sumDifferenceTextElement.Format.Font, FontStyle.Bold);

			sumRow.Cells[0].ChildElements.Add(sum);
			
			sumRow.Cells[1].ChildElements.Add(sumEntitlementTextElement);
			sumRow.Cells[2].ChildElements.Add(sumPlannedTextElement);
			sumRow.Cells[3].ChildElements.Add(sumDifferenceTextElement);

			sumRow.Cells[1].Format.HorizontalAlignment = HAlign.Center;
			sumRow.Cells[2].Format.HorizontalAlignment = HAlign.Center;
			sumRow.Cells[3].Format.HorizontalAlignment = HAlign.Center;

			document.Elements.Add(table1);
		}
	}
}
