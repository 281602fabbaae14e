/*
 * Builds two plan field converters over the same layout and April period, each given a further
 * field named "extra" that returns its own text. The test then checks that the second converter,
 * read after both have moved, still answers with "second".
 */
using System;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Core;

public class PlanFieldConverterTests
{
    [Fact]
    public void EachConverterKeepsItsOwnFurtherFields()
    {
        var data = Tuple.Create(new ts_DataPlanLayout(), new Zeitraum(new DateTime(2031, 4, 1), new DateTime(2031, 4, 30)));
        var first = new PlanFieldConverter(data, new[] { new DynamicConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>("extra", (a, b) => "first") });
        var second = new PlanFieldConverter(data, new[] { new DynamicConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>("extra", (a, b) => "second") });

        Assert.True(first.MoveNext());
        Assert.True(second.MoveNext());
        // The further field is looked up under the prefix "Plan." followed by its name.
        Assert.True(second.GetValue("Plan.extra", out var value, null));
        Assert.Equal("second", value);
    }
}
