/*
 * Builds a printable document that lists, for each person, the forward values of every rapport
 * column that is marked to show forwards. CreateDocument first computes one forward result per
 * reporting period. It then calls FillDocument once per period, and FillDocument writes a header
 * and one table per rapport into the shared m_document field. Cell values and name cells are
 * formatted through one shared CellFormatHelper, and column captions are built by GetColCaption.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Rapport;

namespace Jalbeno.Perso.Print;

public class TotalSumPrintBuilder
{
    /// <summary>
    /// Shared formatter used for the name cell and every value cell of all tables.
    /// </summary>
    private readonly CellFormatHelper m_cellFormat = new();

    private const int ColumnIdOfPersonId = 0;
    private const int ColumnIdOfPersonName = 1;
    private const int NumFixedCols = 2;
    /// <summary>
    /// Document under construction. CreateDocument replaces it on each call, and FillDocument and
    /// CreateReportHeader then append to it.
    /// </summary>
    private TsDocument m_document;

    public TsDocument CreateDocument(RalviViaDocumentParameter parameter)
    {
        // Nach Rapport aufschlüsseln
        var rapportErgebnisse = new Jalbeno.Perso.Rapport.IRapportForwards[parameter.Period.Periods.Length];
        // Distinct rapports of the selected contracts. They are passed on only in the single-month
        // branch.
        var rapports = parameter.Contracts.Select(n => n.ContractType.Rapport).Distinct().ToList();

        m_document = new TsDocument();
        // A month period fills only slot 0 of the results array. Any other period fills one slot
        // per sub-period.
        if (parameter.Period.IsPeriodMonth)
        {
            // The forwards are taken as of the start of the month that follows the selected month.
            rapportErgebnisse[0] = RapportForwards.GetRepportForwards(parameter.Contracts, rapports, parameter.Period.PeriodMonth.Start.AddMonths(1), false);
        }
        else
        {
            for (int i = 0; i < parameter.Period.Periods.Length; i++)
            {
                // Each sub-period gets forwards computed at its end date. The three services are
                // resolved from the container again on every iteration.
                rapportErgebnisse[i] = RapportMatrixForwards.GetRepportForwards(parameter.Contracts, parameter.Period.Periods[i].End,
                    Core.InversionOfControl.Dependency.Resolve<Jalbeno.DataClasses.Perso.Report.IFormulaInformationRepository>(),
                    Core.InversionOfControl.Dependency.Resolve<Jalbeno.DataClasses.Dispo.IActivityDepartmentInformationService>(),
                    Core.InversionOfControl.Dependency.Resolve<Jalbeno.Core.Interfaces.IShiftService>());
            }
        }

        for (int i = 0; i < parameter.Period.Periods.Length; i++)
        {
            // Each period after the first starts on a new page, so no page break precedes the
            // first period.
            if (i > 0)
                m_document.Elements.Add(new PageBreakElement(m_document));
            FillDocument(parameter.Contracts, rapportErgebnisse[i], parameter.DescriptionOfSelection, parameter.Period.Periods[i], parameter.Caption);
        }
        m_document.SetDefaultFooter();
        return m_document;
    }

    /// <summary>
    /// Writes the header and then one table per rapport for a single period, appending everything
    /// to m_document.
    /// </summary>
    void FillDocument(IEnumerable<ts_DataContract> contracts, IRapportForwards data, string descriptionOfSelection, Zeitraum period, string caption)
    {

        // Seite oben
        CreateReportHeader(m_document, descriptionOfSelection, period, caption);
        // The first flag starts false, so a blank text line is inserted before every rapport table
        // except the first.
        bool first = false;
        // Tabelle je Rapport
        foreach (var rpgrp in contracts.OrderBy(a => a.ContractType.Rapport).ThenBy(m => m.Person.KeyName).GroupBy(r => r.ContractType.Rapport))
        {
            if (first)
                m_document.Elements.Add(new TextElement(m_document, "\n")); //leerzeile
            else
                first = true;

            // Only the columns flagged ShowForward become table columns.
            var allrapportcols = rpgrp.Key.RapportColumns.Where(n => n.ShowForward).ToList();
            // The 18 and 23 are the widths of the personnel-number and name columns set below. For
            // example, a paper width of 190 with 10 columns gives (190 - 41) / 10 = 14.9.
            double colw = (m_document.GetPaperWith() - (18d + 23d)) / allrapportcols.Count;
            bool smallfont = false;
            // Widths above 16 are capped at 15. The table then gets one extra column without a
            // caption, and ExtendLAstColToPaperWith stretches that column to take up the leftover
            // width.
            if (colw > 16)
            {
                colw = 15;
                smallfont = true;
            }

            TableElement tbl = new TableElement(m_document, allrapportcols.Count + 2 + (smallfont ? 1 : 0), 1);
            tbl.Format.Font = DefaultReportFonts.DefaultTableFont;
            TsDocumentTools.SetDefaultBorder(tbl);
            tbl.Cols[0].ColWidth = 18; tbl.Rows[0].Cells[0].Text = Jalbeno.Perso.Properties.Resources.RapportTotalSumPrint_PersonalNo; // Personal-Nr.
            tbl.Cols[1].ColWidth = 23; tbl.Rows[0].Cells[1].Text = Jalbeno.Perso.Properties.Resources.RapportTotalSumPrint_PersonalNameColCaption; // Name
            tbl.Rows[0].Format.BackColor = Color.LightGray;
            // Narrow columns under 10 get their header text rotated 90 degrees, with the header
            // row at least 25 high, so that long captions still fit.
            if (colw < 10)
            {
                tbl.Rows[0].SetRowHeight(25, HeightRule.AtLeast);
                tbl.Rows[0].TextAngle = 90;
            }

            int i = 0;
            foreach (var rapportColumn in allrapportcols)
            {
                tbl.Cols[2 + i].ColWidth = colw;
                tbl.Rows[0].Cells[2 + i].Text = GetColCaption(rapportColumn);
                i++;
            }
            // Stretches the last column so that the column widths add up to the paper width.
            tbl.ExtendLAstColToPaperWith();

            // Row 0 holds the captions, so contract rows start at index 1. k tracks the row that
            // AddNewRow has just created.
            int k = 1;
            // zeichne alle Contracts
            foreach (var contract in rpgrp)
            {
                tbl.AddNewRow();
                var rowCur = tbl.Rows[k];
                rowCur.Cells[0].Text = contract.Person.PersonnelNo;
                m_cellFormat.SetValueAndFormatCell(contract.Person.ToString("I"), true, rowCur.Cells[1]);
                // A contract with no department in this period keeps only its number and name, and
                // its value cells stay empty.
                var contractDepartment = contract.GetContractDepartment(period);
                i = 0;
                if (contractDepartment != null)
                {
                    foreach (var rapportColumn in allrapportcols)
                    {
                        // Each value is looked up by department and rapport column in this
                        // period's forward result, in the same order as the caption columns.
                        var value = data.GetForward(contractDepartment, rapportColumn);
                        SetValueAndFormatCell(value, rowCur.Cells[2 + i]);
                        i++;   
                    }
                }
                k++; //Eine Zeile mehr
            }
            m_document.Elements.Add(tbl);
        }
    }

    /// <summary>
    /// Liefer den ColCaption für die Rapportspalte.
    /// Dieser besteht aus HeaderText1, HeaderText2 und dem Lohnarttext (falls vorhanden und nicht mit den Headertexten übereinstimmt.
    /// Falls der Headertext null oder whitespace ist, wird der Wert weder angehängt noch der entsprechende Zeilenumbruch einfügt.
    /// Die Texte werden mit einem Zeilenwechsel zusammengefügt.
    /// </summary>
    private static string GetColCaption(ts_DataRapportColumn rapportColumn)
    {
        var colcaption = rapportColumn.HeaderText1.AddLine(rapportColumn.HeaderText2);
        // The wage type number is appended only if it differs from both header texts. For example,
        // headers "Ferien" and "4100" with wage type 4100 give just two lines.
        if (rapportColumn.WageType != null && rapportColumn.WageType.Number != rapportColumn.HeaderText1 && rapportColumn.WageType.Number != rapportColumn.HeaderText2)
            colcaption = colcaption.AddLine(rapportColumn.WageType.Number);
        return colcaption;
    }

    private void CreateReportHeader(TsDocument document, string descriptionOfSelection, Zeitraum period, string caption)
    {
        // The left side reads "caption: selection description" and the right side shows the period
        // text.
        document.AddHeader(caption + ": " + descriptionOfSelection, period.ToString());
    }

    private void SetValueAndFormatCell(double value, CellElement cell)
    {
        // Delegates to the shared cell formatter, which sets both the value and its formatting.
        m_cellFormat.SetValueAndFormatCell(value, cell);
    }
}
