/*
 * Tests the subscription checks of ts_DataActivitySubscription against a schema of its own holding
 * one subscription with three activities. Each test reaches the subscription through an activity,
 * asks for the messages of one check kind and counts them. The constructor clears the static
 * ts_evt cache and switches its connection to this schema, and TsEvtCollection keeps other classes
 * that do the same from running at the same time.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Dispo;

/// <summary>A schema of its own: subscription 11 (type with DaysBetweenRule 5) holds activities 1 (03-03, Tosca), 2 (03-10, Tosca), 3 (03-05, Gala).</summary>
public sealed class SubscriptionCheckTestDatabase() : LegacySchemaDatabase(Schema)
{
    public const string Schema = "jalbeno_test_subscription_checks";

    /// <summary>
    /// Drops and recreates the schema, with defaults for each column the inserts leave out; the
    /// serial key lets ActivitySubscriptions rows be inserted without ids.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync($"""
        DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema}; SET search_path TO {Schema};
        CREATE TABLE "Activities" ("ActivityId" int PRIMARY KEY, "ProductionId" int NOT NULL, "LocationId" int NOT NULL DEFAULT 1,
            "ActivityTypeId" int NOT NULL DEFAULT 1, "ActivityStatusId" int NOT NULL DEFAULT 1, "VariantId" int NOT NULL DEFAULT 1,
            "Date" date NOT NULL, "StartTime" timestamp NOT NULL, "EndTime" timestamp NOT NULL, "LinkedActivityId" int NULL,
            "IsSecret" boolean NOT NULL DEFAULT false, "LM" timestamp NOT NULL DEFAULT now(), "LC" timestamp NOT NULL DEFAULT now());
        CREATE TABLE "ActivitySubscriptions" ("ActivitySubscriptionId" serial PRIMARY KEY, "ActivityId" int NOT NULL, "SubscriptionId" int NOT NULL);
        CREATE TABLE "Subscriptions" ("SubscriptionId" int PRIMARY KEY, "Name" text NOT NULL, "SeasonId" int NOT NULL DEFAULT 1, "SubscriptionTypeId" int NULL);
        CREATE TABLE "SubscriptionTypes" ("SubscriptionTypeId" int PRIMARY KEY, "Name" text NOT NULL, "MainSubscriptionTypeId" int NULL, "DaysBetweenRule" smallint NOT NULL);
        CREATE TABLE "Productions" ("ProductionId" int PRIMARY KEY, "Title" text NOT NULL, "OwnerGroupId" int NOT NULL DEFAULT 1);
        INSERT INTO "Productions" VALUES (1, 'Tosca'), (2, 'Gala');
        INSERT INTO "Activities" ("ActivityId", "ProductionId", "Date", "StartTime", "EndTime") VALUES
            (1, 1, '2025-03-03', '2025-03-03 19:00', '2025-03-03 22:00'), (2, 1, '2025-03-10', '2025-03-10 19:00', '2025-03-10 22:00'),
            (3, 2, '2025-03-05', '2025-03-05 19:00', '2025-03-05 22:00');
        INSERT INTO "SubscriptionTypes" VALUES (1, 'Dienstag', NULL, 5);
        INSERT INTO "Subscriptions" ("SubscriptionId", "Name", "SubscriptionTypeId") VALUES (11, 'D1', 1);
        INSERT INTO "ActivitySubscriptions" ("ActivityId", "SubscriptionId") VALUES (1, 11), (2, 11), (3, 11);
        """);
}

[Collection(nameof(TsEvtCollection))]
public class SubscriptionCheckTests : IClassFixture<SubscriptionCheckTestDatabase>
{
    readonly SubscriptionCheckTestDatabase _db;

    public SubscriptionCheckTests(SubscriptionCheckTestDatabase db)
    {
        _db = db;
        // The cache may still hold rows read from another schema, so it is emptied before the
        // connection is switched.
        ts_evt.ClearCache();
        ts_evt.aktConnection = db.Connection;
    }

    /// <summary>
    /// Reads the activity anew by id through the fixture's connection on each call; Single fails if
    /// the id is missing.
    /// </summary>
    ts_DataActivity Activity(int id) => new ts_DataActivity_C(_db.Connection, id).Single();

    /// <summary>Activity 3 lies 2 days after 1 (too close) and 5 days before 2 (exactly the rule: allowed); 2 repeats 1's production.</summary>
    [Fact]
    public void DaysBetween_flags_only_the_activity_closer_than_the_rule()
    {
        // Activity 3 has exactly one subscription link, to subscription 11 of the fixture.
        var subscription = Activity(3).Subscriptions.Single().Subscription;

        // The DaysBetween check is asked for activity 3 within subscription 11, whose type carries
        // DaysBetweenRule 5.
        var messages = ts_DataActivitySubscription.GetCheckMessages(subscription, Activity(3), ts_DataActivitySubscription.SubscriptionChecks.DaysBetween);

        Assert.Single(messages);
        // The assertion formats activity 1's date with the current culture's short date pattern,
        // so the message has to carry it in that form.
        Assert.Contains(Activity(1).Date.ToString("d"), messages[0].Description);
        // Gala, activity 3's production, raises nothing here; only activity 1's Tosca does.
        Assert.Single(ts_DataActivitySubscription.GetCheckMessages(subscription, Activity(2), ts_DataActivitySubscription.SubscriptionChecks.DoubleProduction));
    }
}
