/*
 * Prints one holiday-balance section per selected contract. A `HolidayBalanceService` is created
 * once for all contracts, starting from the period start, and its `CompletePeriod` end date
 * appears in the page header. For each contract, the service's balance entries fill a three-column
 * table, and their `CountValue` is added into a total. The total is printed below the table, and
 * the person's name is printed above it.
 */
namespace Jalbeno.Perso.Print
{
    using Core;
    using DataClasses;
    using Framework.Document;
    using EinsatzPlan;
    using DataClasses.Personal;
    using DataClasses.Global;
    using Properties;

    /// <summary>
    /// builder für den Feriensaldo Bericht
    /// </summary>
    public class HolidayBalanceBuilder
    {
        /// <summary>
        /// title
        /// </summary>
        public static string Caption => Resources.RapportHolidayBalance_HolidayBalanceCaption;

        /// <summary>
        /// erstellt das Dokument
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public TsDocument CreateDocument(RalviViaDocumentParameter parameter)
        {
            var document = new TsDocument();

            // The header date comes from the service's computed period, not from the requested
            // period.
            var holidayBalanceService = new HolidayBalanceService(parameter.Contracts, parameter.Period.Period.Start);
            document.AddHeader(Caption + " - " + parameter.DescriptionOfSelection, Resources.RapportHolidayBalance_UntilDate + " " + holidayBalanceService.CompletePeriod.End.ToShortDateString());

            foreach (var contract in parameter.Contracts)
            {
                // Starts with only the header row. One row is appended for each balance entry, so
                // `rowNr` and the row count stay in step.
                var table = new TableElement(document, 3, 1);

                table.SetDefaultBorder();

                table.Cols[0].ColWidth = 60;
                // The holiday heading spans the first two columns, covering both the holiday text
                // and its working time.
                table.Rows[0].Cells[0].ColSpan = 2;
                table.Rows[0].Cells[0].Text = Resources.RapportHolidayBalance_Holiday;
                table.Cols[1].ColWidth = 20;
                table.Cols[2].ColWidth = 50;
                table.Rows[0].Cells[2].Text = Resources.RapportHolidayBalance_Make_BalanceDay;
                var rowNr = 0;
                table.Rows[0].Format.BackColor = System.Drawing.Color.LightGray;
                var sum = 0;

                foreach (var holidayBalancePair in holidayBalanceService.GetHolidayBalance(contract))
                {
                    rowNr++;
                    table.AddNewRow();
                    table.Rows[rowNr].Format.Font = DefaultReportFonts.DefaultTableFont;
                    table.Rows[rowNr].Cells[0].Text = holidayBalancePair.GetHoliday(true);
                    table.Rows[rowNr].Cells[1].Text = holidayBalancePair.GetHolidayWorkingTime();
                    // Removing the left border makes the working-time cell read as part of the
                    // holiday cell next to it.
                    table.Rows[rowNr].Cells[1].Format.Border.Left.BorderStyle = TsBorder.TsBorderStyle.None;
                    table.Rows[rowNr].Cells[2].Text = holidayBalancePair.GetHolidayBalance();
                    // `CountValue` is summed as an integer, so the printed total is a whole
                    // number. A contract with no entries prints a total of 0.
                    sum += holidayBalancePair.CountValue;
                }

                // The name is added to the document before its table, even though the table is
                // built first.
                document.Elements.Add(new TextElement(document, contract.PersonName) {Format = new TsFormat {Font = DefaultReportFonts.DefaultBoldFont}});
                document.Elements.Add(table);
                document.Elements.Add(new TextElement(document, Resources.RapportHolidayBalance_SumHoliday + sum + "\n"));
            }

            document.SetDefaultFooter();
            return document;
        }
    }
}
