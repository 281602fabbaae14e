/*
 * Gives a possible cast converter no cast and an upper case setting, then checks that asking it
 * for an unknown field returns false with an empty string rather than throwing.
 */
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;
using Xunit;

namespace Jalbeno.Tests.Core;

public class PossibleCastConverterTests
{
    [Fact]
    public void UpperCaseSettingOnAConverterWithoutDataLeavesAnUnknownFieldEmpty()
    {
        var converter = new PossibleCastConverter((ICast)null!)
        {
            SettingsDictionary = new Dictionary<string, object> { { "PerformanceUpperCase", true } },
        };
        converter.MoveNext();

        var found = converter.GetValue("noSuchField", out var value, null, null);

        Assert.False(found);
        Assert.Equal(string.Empty, value);
    }
}
