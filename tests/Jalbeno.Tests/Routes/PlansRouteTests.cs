/*
 * Creates a production plan layout and checks that the plan list shows it and that its export is
 * refused. One raw SQL statement inserts a template, a plan layout on that template whose settings
 * store a one-season period, and a web-publishing permission for the admin. The admin's client
 * then fetches the plan list, where the test finds the plan by its unique name and checks the
 * period it reports. A one-week Excel export of that plan is expected to answer 500.
 */
using System.Net;
using Jalbeno.Data;
using Jalbeno.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>A stored plan layout with a published permission is listed and exported; a production plan with its stored period.</summary>
[Collection(ServerFactory.Collection)]
public class PlansRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task AStoredPlanIsListedAndItsExportEndsInTheDocumentLicenceRefusal()
    {
        // The returned data carries the seeded users' ids, and AdminId is the user the permission
        // row below is written for.
        var data = await factory.EnsureAbsenceDataAsync();
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        // Eight hex characters of a fresh GUID keep the name unique across runs, so the Single
        // lookup below matches exactly this plan.
        var name = "server-plan-" + Guid.NewGuid().ToString("N")[..8];
        // Each INSERT's RETURNING key feeds the next one through the WITH chain, so all three rows
        // are linked in one statement; ExecuteSqlAsync turns the interpolated values into SQL
        // parameters.
        using (var scope = factory.Services.CreateScope())
            await scope.ServiceProvider.GetRequiredService<JalbenoContext>().Database.ExecuteSqlAsync($"""
                WITH t AS (INSERT INTO "Templates" ("Name", "Module", "LC", "LM") VALUES ({name}, 0, now(), now()) RETURNING "TemplateId"),
                     p AS (INSERT INTO "PlanLayouts" ("OwnerGroupId", "TemplateId", "Name", "PlanArtId", "PlanSettings", "LC", "LM")
                           SELECT -1, "TemplateId", {name}, 4, '<ProductionPlanSettings><PeriodType>Season</PeriodType><PeriodCount>1</PeriodCount></ProductionPlanSettings>', now(), now() FROM t RETURNING "PlanLayoutId")
                INSERT INTO "PlanPermissionSettings" ("UserId", "PlanLayoutId", "PublishInWeb", "StartDate", "EndDate", "LC", "LM")
                SELECT {data.AdminId}, "PlanLayoutId", 2, '2026-01-01', '2026-12-31', now(), now() FROM p
                """);

        var plans = await client.GetStringAsync("api/plans/get-available-plans");
        Assert.Contains($"\"name\":\"{name}\"", plans);
        var plan = System.Text.Json.Nodes.JsonNode.Parse(plans)!.AsArray().Single(p => (string)p!["name"]! == name)!;
        // The stored Season period with count 1 is expected back as type 5 with count 1.
        Assert.Equal((5, 1), ((int)plan["schedulePeriodType"]!, (int)plan["schedulePeriodCount"]!));
        var id = plan["id"];

        // Every document format of the export goes through Aspose, whose licence the stand-in refuses.
        var export = await client.GetAsync($"api/plans/export?planId={id}&start=2026-03-01&end=2026-03-07&format=Excel");
        Assert.Equal(HttpStatusCode.InternalServerError, export.StatusCode);
    }
}
