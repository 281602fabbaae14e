/*
 * Extension helpers for TsDocument and TableElement that add a two-column header table, a page
 * header, a thin black border, last-column widening and section-based merging. Both report
 * builders use the header and width helpers.
 */
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Perso.Print;

public static class TsDocumentTools
{
    public static void AddHeader(this TsDocument document, string left, string right)
    {
        TableElement tbl = new TableElement(document, 2, 1);
        tbl.Format.Font = Jalbeno.DataClasses.Global.DefaultReportFonts.DefaultHeaderFont;
        // The right header column is 50 wide in landscape and 40 in portrait. The left column
        // takes the rest of the paper width.
        var premargin = document.Landscape ? 50 : 40;
        tbl.Cols[0].ColWidth = document.GetPaperWith() - premargin;
        tbl.Cols[1].ColWidth = premargin;

        tbl.Rows[0].Cells[0].Text = left;
        tbl.Rows[0].Cells[1].Text = right;
        tbl.Rows[0].Cells[1].Format.HorizontalAlignment = HAlign.Right;
        document.Elements.Add(tbl);
    }

    public static void AddPageHeader(this TsDocument document, string left, string right)
    {

        HeaderElement he = new(document);

        he.Left.Add(new TextElement(document, left) { Format = { Font = DefaultReportFonts.DefaultHeaderFont } });
        he.Right.Add(new TextElement(document, right) { Format = { Font = DefaultReportFonts.DefaultHeaderFont } });
        document.Elements.Add(he);
    }

    public static void SetDefaultBorder(TableElement table)
    {
        // Applies a single black line of width 0.1 to every border of the table.
        table.Format.Border.SetForAll(TsBorder.TsBorderStyle.Single, Color.Black, 0.1);
    }

    public static void ExtendLAstColToPaperWith(this TableElement table)
    {
        // The last column gets the paper width minus the sum of all other column widths. For
        // example, a paper width of 190 with 18 + 23 + 9 × 15 = 176 leaves 14 for the last column.
        table.Cols[^1].ColWidth = table.Doc.GetPaperWith() - table.Cols.Take(table.Cols.Count - 1).Sum(n => ((ColElement)n).ColWidth);
    }

    /// <summary>
    /// Merge ein Dokument in ein anderes.
    /// </summary>
    public static void MergeDocuments(TsDocument targetDocument, TsDocument sourceDocument)
    {
        // The source elements are collected into one new SectionElement, which is appended after
        // the target's existing elements.
        SectionElement se = new(targetDocument);
        foreach (var element in sourceDocument.Elements)
        {
            se.ChildElements.Add(element);
        }
        targetDocument.Elements.Add(se);
    }

}
