using System.Drawing;
using Aspose.Cells;
using Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer;
using Jalbeno.Framework.Document;
using Xunit;

namespace Jalbeno.Tests.Framework.Aspose;

public class RendererFactoryTests
{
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
}
