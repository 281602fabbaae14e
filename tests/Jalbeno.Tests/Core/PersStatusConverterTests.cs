/*
 * Builds two status converters over the same status row, one for the March period and one for the
 * April period, and checks that each counts only the creditable days of the row that fall inside
 * its own period.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Core;

public class PersStatusConverterTests
{
    [Fact]
    public void EachConverterCountsDaysInItsOwnPeriod()
    {
        // The status runs from 28 March to 3 April. March therefore holds 28 to 31 March, four
        // days, and April holds 1 to 3 April, three days, as the asserts below expect.
        var status = new ts_DataPersStatus { StartDate = new DateTime(2031, 3, 28), EndDate = new DateTime(2031, 4, 3) };
        var march = new PersStatusConverter(new List<ts_DataPersStatus> { status },
            new Zeitraum(new DateTime(2031, 3, 1), new DateTime(2031, 3, 31)), null);
        var april = new PersStatusConverter(new List<ts_DataPersStatus> { status },
            new Zeitraum(new DateTime(2031, 4, 1), new DateTime(2031, 4, 30)), null);

        Assert.True(march.MoveNext());
        Assert.True(april.MoveNext());
        Assert.True(march.GetValue("persstatus.creditableDaysCount", out var marchDays, null));
        Assert.True(april.GetValue("persstatus.creditableDaysCount", out var aprilDays, null));
        Assert.Equal("4", marchDays);
        Assert.Equal("3", aprilDays);
    }
}
