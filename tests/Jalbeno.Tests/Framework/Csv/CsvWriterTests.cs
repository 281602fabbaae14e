/*
 * Tests the CSV writer's quoting rules and a round trip through the reader. Every test goes
 * through Write, which sets options on a fresh writer over a string buffer, writes the records and
 * disposes the writer before taking the text. The expected strings show the defaults the other
 * tests rely on: a comma separator, a double quote as delimiter and CRLF line ends.
 */
using System.Text;
using Jalbeno.Framework.Csv;
using Xunit;

namespace Jalbeno.Tests.Framework.Csv;

public class CsvWriterTests
{
    /// <summary>
    /// Records may hold null entries; the null-forgiving operator only quiets the compiler, and the
    /// writer still receives the nulls.
    /// </summary>
    private static string Write(Action<CsvWriter> configure, params string?[][] records)
    {
        var text = new StringWriter();
        using (var writer = new CsvWriter(text))
        {
            configure(writer);
            foreach (var record in records) writer.WriteRecord(record!);
        }

        // The text is taken only after the using block has disposed the writer, so anything
        // written on disposal is included.
        return text.ToString();
    }

    [Fact]
    public void ForceDelimitQuotesEveryValueAndDoublesQuotesInside()
    {
        var csv = Write(w => w.ForceDelimit = true, new[] { "1", "Die \"Zauberflöte\"", "", null });

        // Under ForceDelimit the number, the empty string and the null are all quoted, and each
        // inner quote is doubled.
        Assert.Equal("\"1\",\"Die \"\"Zauberflöte\"\"\",\"\",\"\"\r\n", csv);
    }

    [Theory]
    [InlineData("plain", "plain")]
    [InlineData("a;b", "\"a;b\"")]
    [InlineData("a,b", "a,b")]
    [InlineData("line\nbreak", "\"line\nbreak\"")]
    [InlineData("say \"hi\"", "\"say \"\"hi\"\"\"")]
    [InlineData(" padded", "\" padded\"")]
    public void WithoutForceDelimitOnlyValuesThatNeedItAreQuoted(string value, string expected)
    {
        // With ';' as separator a comma needs no quoting, but the separator, a line break, a quote
        // or a leading space does; the "\n" line end replaces the CRLF default.
        var csv = Write(w => { w.ValueSeparator = ';'; w.NewLine = "\n"; }, new[] { value, "x" });

        Assert.Equal(expected + ";x\n", csv);
    }

    [Fact]
    public void WithoutDelimiterAValueNeedingOneThrowsUnlessSuppressed()
    {
        // Without a delimiter a value holding the separator cannot be written and the writer
        // throws; with the exception suppressed, values are written as they are, quotes undoubled.
        Assert.Throws<InvalidOperationException>(() => Write(w => w.ValueDelimiter = null, new[] { "a,b" }));

        var csv = Write(w => { w.ValueDelimiter = null; w.SuppressValueRequiresDelimitingException = true; w.ValueSeparator = '\t'; },
            new[] { "a,b", "say \"hi\"" });
        Assert.Equal("a,b\tsay \"hi\"\r\n", csv);
    }

    [Fact]
    public void ConfigureTakesSeparatorAndNoDelimiterFromTheStoredSettings()
    {
        // '\0' counts as no delimiter: ForceDelimit is set, yet "b c" comes out bare.
        var configuration = new CsvConfiguration { ValueSeparator = '|', ValueDelimiter = '\0', ForceDelimit = true };

        var csv = Write(w => w.Configure(configuration), new[] { "a", "b c" });

        Assert.Equal("a|b c\r\n", csv);
    }

    [Fact]
    public void ReaderReadsBackWhatTheWriterWrote()
    {
        // The second name holds the separator, quotes and a CRLF, and the last value has spaces at
        // both ends; all must come back unchanged.
        var records = new[] { new[] { "Id", "Name" }, new[] { "1", "Müller; \"Hans\"\r\nzweite Zeile" }, new[] { "2", " leer " } };
        var csv = Write(w => w.ValueSeparator = ';', records);

        using var reader = new CsvReader(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(csv)))) { ValueSeparator = ';' };
        var header = reader.ReadHeaderRecord();
        var first = reader.ReadDataRecord();
        var second = reader.ReadDataRecord();

        Assert.Equal(records[0], header);
        Assert.Equal(records[1], first);
        Assert.Equal(records[2], second);
        // The writer's final line end must not read as an extra empty record.
        Assert.False(reader.HasMoreRecords);
    }
}
