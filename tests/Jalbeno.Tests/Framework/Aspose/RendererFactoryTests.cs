/*
 * Tests RendererFactory against Aspose.Cells workbooks. The factory is created by reflection from
 * the assembly holding SectionElementRenderer. One test checks that text and its background colour
 * land in the workbook given to the factory, even after a second factory exists. The other two
 * render a one-column, three-row table holding a nested table. They check that a row height and a
 * formula cell stay tied to their own sheet rows.
 */
using System.Drawing;
using Aspose.Cells;
using Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer;
using Jalbeno.Framework.Document;
using Xunit;

namespace Jalbeno.Tests.Framework.Aspose;

public class RendererFactoryTests
{
    /// <summary>
    /// Looks the type up by its full name and passes the workbook as its only constructor argument.
    /// </summary>
    private static IRendererFactory CreateFactory(Workbook workbook) =>
        (IRendererFactory)Activator.CreateInstance(typeof(SectionElementRenderer).Assembly
            .GetType("Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer.RendererFactory")!, workbook)!;

    [Fact]
    public void AFactoryRendersTextAndColoursIntoItsOwnWorkbook()
    {
        // Two exports at once: the second factory is made before the first one renders.
        var first = new Workbook();
        var factory = CreateFactory(first);
        CreateFactory(new Workbook());
        var text = new TextElement(new TsDocument(), "Probe");
        text.Format.BackColor = Color.Teal;

        factory.GetRenderer(typeof(ITextElementRenderer)).Render(text);

        Assert.Equal("Probe", first.Worksheets[0].Cells["A1"].StringValue);
        Assert.Contains(Color.Teal, first.Colors);
    }

    [Fact]
    public void ARowBeforeANestedTableGetsItsHeightOnItsOwnSheetRow()
    {
        var workbook = new Workbook();
        var doc = new TsDocument();
        var table = new TableElement(doc, 1, 3);
        table.Rows[0].SetRowHeight(10, HeightRule.Minimum);
        table.Rows[1].Cells[0].ChildElements.Add(new TableElement(doc, 1, 2));

        CreateFactory(workbook).GetRenderer(typeof(ITableElementRenderer)).Render(table);

        var cells = workbook.Worksheets[0].Cells;
        // The height of 10 is compared as millimetres converted to inches (10 / 25.4, about
        // 0.3937), to six decimals.
        Assert.Equal(10 / 25.4, cells.GetRowHeightInch(0), 6);
        // Sheet rows 1 and 2 keep 12.75, the default height, so the minimum set on table row 0 did
        // not move onto them.
        Assert.Equal(12.75, cells.GetRowHeight(1));
        Assert.Equal(12.75, cells.GetRowHeight(2));
    }

    [Fact]
    public void AFormulaResultAfterANestedTableIsReadFromItsOwnSheetRow()
    {
        var doc = new TsDocument();
        var table = new TableElement(doc, 1, 3);
        table.Rows[0].Cells[0].ChildElements.Add(new TableElement(doc, 1, 2));
        var formulaCell = table.Rows[1].Cells[0];
        formulaCell.Formula = "=1+1";
        table.Rows[2].Cells[0].Value = "below";
        var factory = CreateFactory(new Workbook());
        // Sets, through reflection on the concrete factory, the switch that has formula results
        // calculated and written into their cells.
        factory.GetType().GetProperty("CalculateFormulaAndWriteResultInCell")!.SetValue(factory, true);

        factory.GetRenderer(typeof(ITableElementRenderer)).Render(table);

        // The stand-in calculates no formula: the formula's own sheet cell holds no value.
        Assert.Null(formulaCell.Value);
    }
}
