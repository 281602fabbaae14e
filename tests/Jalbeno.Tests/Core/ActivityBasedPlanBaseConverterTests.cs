/*
 * Checks that a converter created without plan data still moves to a first record and resolves an
 * activities field path to an empty string.
 */
using System;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Core;

public class ActivityBasedPlanBaseConverterTests
{
    [Fact]
    public void ActivityFieldsAreRoutedToTheActivityList()
    {
        var converter = new ActivityBasedPlanBaseConverter((Tuple<ts_DataActivityBasedPlanBase, Zeitraum>)null);
        Assert.True(converter.MoveNext());

        Assert.True(converter.GetValue("plan.activities.stages", out var value, null));
        Assert.Equal(string.Empty, value);
    }
}
