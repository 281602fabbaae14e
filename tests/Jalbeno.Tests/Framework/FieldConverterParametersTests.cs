using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Framework;

public class FieldConverterParametersTests
{
    [Fact]
    public void ListOfParametersReadsBackEveryEntry()
    {
        // Field settings stored as XML hold the parameters inside a larger document; each entry must
        // leave the reader after its own end tag, so the following entries are read too.
        var stored = new List<FieldConverterParameters>
        {
            new("§format_0.00§before_ab"),
            new("§format_#"),
        };

        var read = ts_Serialization.DeserializeFromXmlString<List<FieldConverterParameters>>(ts_Serialization.SerializeToXmlString(stored));

        Assert.Equal(new[] { "0.00", "#" }, read.Select(p => p.Format));
        Assert.Equal("ab", read[0].Before);
        Assert.Equal("#", read[1].Parameters["format"]);
    }
}
