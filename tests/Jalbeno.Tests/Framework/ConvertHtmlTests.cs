using Jalbeno.Framework;
using Xunit;

namespace Jalbeno.Tests.Framework;

public class ConvertHtmlTests
{
    [Theory]
    // Formatted text fields are merged into documents and exports as plain text: paragraphs and breaks become lines.
    [InlineData("<p>Probe &amp; Vorstellung</p>\r\n<p>Zeile<br/>zwei</p>", "Probe & Vorstellung|Zeile|zwei")]
    [InlineData("<div><b>fett</b>&nbsp;und <i>kursiv</i></div>", "fett und kursiv")]
    // Text without tags keeps its own lines.
    [InlineData("erste\nzweite", "erste\nzweite")]
    public void HtmlTextBecomesPlainLines(string html, string expected) =>
        Assert.Equal(expected.Replace("|", Environment.NewLine), new ConvertHtml().GetPlainText(html));
}
