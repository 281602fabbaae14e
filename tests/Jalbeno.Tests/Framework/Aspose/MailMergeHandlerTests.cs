/*
 * Builds a document whose Cast_TableStart merge field has no stop marker and checks that merging
 * it through MailMergeHandler throws an ApplicationException mentioning the missing TableStop.
 */
using Aspose.Words;
using WordDocument = Aspose.Words.Document;
using Jalbeno.Framework.Aspose.Word;
using Xunit;

namespace Jalbeno.Tests.Framework.Aspose;

public class MailMergeHandlerTests
{
    [Fact]
    public void ARegionWithoutTableStopStopsTheMerge()
    {
        var doc = new WordDocument();
        var builder = new DocumentBuilder(doc);
        builder.InsertField("MERGEFIELD Cast_TableStart");
        builder.Writeln();
        builder.Writeln("No stop marker follows.");
        doc.MailMerge.FieldMergingCallback = new MailMergeHandler(null!);

        // The single data column carries the start field's name, so the merge reaches that field.
        var error = Assert.Throws<ApplicationException>(() => doc.MailMerge.Execute(["Cast_TableStart"], [""]));

        Assert.Contains("TableStop missing", error.Message);
    }
}
