/*
 * Table-driven checks, with no database, of rules on activity types and works: whether an
 * ActivityTypeCategory belongs to a ts_BaseCategorys value, how IsEndRehearsal and
 * IsInternalRehearsal follow the category, and how ts_DataWork.BuildTitle shortens a title to a
 * maximum length.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataTypes.Enums;
using Xunit;
using Base = Jalbeno.DataClasses.Dispo.ts_DataActivityType_C.ts_BaseCategorys;

namespace Jalbeno.Tests.DataClasses;

public class DispoRulesTests
{
    /// <summary>
    /// Each row pairs one category with one base category, so a row checks a single membership
    /// rather than a base category's full set.
    /// </summary>
    [Theory]
    [InlineData(ActivityTypeCategory.DailyTask, Base.Dispo, true)]
    [InlineData(ActivityTypeCategory.DailyTask, Base.Cast, false)]
    [InlineData(ActivityTypeCategory.TechnicalJob, Base.Cast, false)]
    [InlineData(ActivityTypeCategory.Rehearsal, Base.Both, true)]
    [InlineData(ActivityTypeCategory.Rehearsal, Base.Stage, false)]
    [InlineData(ActivityTypeCategory.PublicRehearsal, Base.Stage, true)]
    [InlineData(ActivityTypeCategory.PublicRehearsal, Base.Performance, false)]
    [InlineData(ActivityTypeCategory.Premiere, Base.Performance, true)]
    public void BaseCategoriesSelectTheirActivityTypes(ActivityTypeCategory category, Base baseCategory, bool expected)
        => Assert.Equal(expected, ts_DataActivityType_C.IsInBaseCategory(new ts_DataActivityType { Category = category }, baseCategory));

    [Theory]
    [InlineData(ActivityTypeCategory.GeneralRehearsal, true, true)]
    [InlineData(ActivityTypeCategory.PublicRehearsal, false, false)]
    [InlineData(ActivityTypeCategory.Rehearsal, false, true)]
    public void RehearsalKindsFollowTheCategory(ActivityTypeCategory category, bool endRehearsal, bool internalRehearsal)
    {
        var type = new ts_DataActivityType { Category = category };
        Assert.Equal(endRehearsal, type.IsEndRehearsal);
        Assert.Equal(internalRehearsal, type.IsInternalRehearsal);
    }

    /// <summary>
    /// "Carmen" (6) fits unchanged. "Die Hochzeit des Figaro" is 23 characters, over 20, so the cut
    /// falls after "des" at 16. A single word longer than the limit is cut hard: "Donaudampf" is
    /// its first 10 characters.
    /// </summary>
    [Theory]
    [InlineData("Carmen", 20, "Carmen")]
    [InlineData("Die Hochzeit des Figaro oder der tolle Tag", 20, "Die Hochzeit des")]
    [InlineData("Donaudampfschifffahrtsgesellschaft", 10, "Donaudampf")]
    public void BuildTitleCutsAtTheLastWordThatFits(string title, int maxLength, string expected)
        => Assert.Equal(expected, ts_DataWork.BuildTitle(title, maxLength));
}
