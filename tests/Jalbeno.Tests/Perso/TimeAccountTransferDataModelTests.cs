using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Management;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>A row of the time account transfer: a month value of 10 hours with 4 hours carried forward into the next period.</summary>
public class TimeAccountTransferDataModelTests
{
    [Fact]
    // Setting the transfer keeps a carry-forward that fits into the result and lowers one that no longer fits, so
    // nothing stays open below zero.
    public void ATransferKeepsTheCarryForwardWithinTheResult()
    {
        var model = new TimeAccountTransferDataModel(new ts_DataContract(), Date.FromDateTime(new DateTime(2024, 3, 1)), 10, 0, 0, 4, 0, 0, 1, 0);

        model.TransferToValue = 2;
        Assert.Equal((8d, 4d, 4d), (model.ResultValue, model.NextPeriodForwardValue, model.NextPeriodOpenValuesValue));

        model.TransferToValue = 9;
        Assert.Equal((1d, 1d, 0d), (model.ResultValue, model.NextPeriodForwardValue, model.NextPeriodOpenValuesValue));
    }
}
