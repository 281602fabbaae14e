/*
 * Checks that a list of document exporters becomes a file dialog filter: description and pattern
 * pairs joined by '|', in the exporters' order, so a one-based filter index picks the exporter at
 * the same place.
 */
using Jalbeno.Framework.Document;
using Xunit;

namespace Jalbeno.Tests.Framework.Document;

public class ExporterFileFilterTests
{
    /// <summary>
    /// Supplies only extension and description; its Save overloads do nothing, since building the
    /// filter needs none of them.
    /// </summary>
    private sealed class Exporter(string extension, string description) : ITsDocumentExporter
    {
        public string FileExtension => extension;
        public string Description => description;
        public void Save(TsDocument document, string saveInFilename, string? templateFileName = null) { }
        public void Save(TsDocument document, Stream saveInStream, string? templateFileName = null) { }
        public void Save(TsDocument document, string saveInFilename, Stream templateStream) { }
        public void Save(TsDocument document, Stream saveInStream, Stream templateStream) { }
    }

    [Fact]
    public void FilterIndexFromOneIsTheExporterAtThatPlace()
    {
        // DailyScheduleService picks the .doc exporter with filter index 1 and .docx with 2.
        var parts = new ITsDocumentExporter[] { new Exporter("doc", "Word 97-2003"), new Exporter("docx", "Word") }
            .ToFileFilter().Split('|');

        // Each exporter gives "Description (*.ext)" followed by "*.ext".
        Assert.Equal(new[] { "Word 97-2003 (*.doc)", "*.doc", "Word (*.docx)", "*.docx" }, parts);
    }
}
