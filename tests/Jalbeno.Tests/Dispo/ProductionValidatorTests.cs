/*
 * Runs ProductionValidator for one production on one day, with an actor whose two fixture casts
 * are given as bookings and a leading-team member with none, and checks the counts, details and
 * status of the single result.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Activities;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Dispo;

/// <summary>Whether a production can be played on a day (ProductionValidator): premiere still ahead, basic cast booked elsewhere.</summary>
[Collection(nameof(TsEvtCollection))]
public class ProductionValidatorTests : IClassFixture<DispoCastTestDatabase>
{
    readonly DispoCastTestDatabase _db;

    public ProductionValidatorTests(DispoCastTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
    }

    [Fact]
    public void AnActorBookedTwiceCountsOnceAndAPremiereThatDayIsStillAhead()
    {
        var actor = new ts_DataPerson { KeyName = "Cavaradossi" };
        var director = new ts_DataPerson { KeyName = "Regie" };
        // The director has no entry in the casts dictionary, so the leading-team count stays 0.
        var data = new ProductionSeasonData { Premiere = new DateTime(2026, 3, 2), BasicCastActors = [actor], BasicCastLeadingTeam = [director] };
        var casts = new Dictionary<ts_DataPerson, List<ts_DataCast>> { [actor] = [CastConflictTests.Read(_db.Morning), CastConflictTests.Read(_db.Overlapping)] };

        // The second list is empty; Assert.Single requires exactly one result for the one
        // production data.
        var result = Assert.Single(new ProductionValidator(new DateTime(2026, 3, 2)).Validate([data], [], casts, new ProductionValidationParameter { Date = new DateTime(2026, 3, 2) }));

        Assert.True(result.HasPremiereInFuture);
        Assert.Equal(1, result.OverlappingActorsCount);
        Assert.Equal(0, result.OverlappingLeadingTeamCount);
        // Both casts appear in the details, joined by "; ", while the actor is counted only once.
        Assert.Equal(2, result.OverlappingDetails.Split("; ").Length);
        Assert.Equal(ProductionValidationResult.ValidationStatus.Red, result.Status);
    }
}
