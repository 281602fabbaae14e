/*
 * Tests list and table routes signed in as the admin. Three lists are called without a search
 * string. Seeded productions and field data are used to check the production table's
 * column-to-value mapping, paging, and that the title column has no render type. The seeding adds
 * the admin's Production permission on "server-Haus" only if it is missing, then evicts the
 * admin's cached permissions before any request is made.
 */
using System.Net;
using System.Text.Json.Nodes;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>
/// A request without its optional texts (here the search string) passes model validation.
/// The production table leaves out a bool field type's values as it leaves out its column.
/// The production list answers the page asked for; a table column without a render type sends none.
/// </summary>
[Collection(ServerFactory.Collection)]
public class ListRequestRouteTests(ServerFactory factory)
{
    /// <summary>
    /// Each path sends only page and pageSize, leaving the search string out.
    /// </summary>
    [Theory]
    [InlineData("api/persons/list?page=1&pageSize=10")]
    [InlineData("api/activities/list?page=1&pageSize=10")]
    [InlineData("api/productions/list?page=1&pageSize=10")]
    public async Task AListWithoutSearchStringAnswers(string path)
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);

        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(path)).StatusCode);
    }

    [Fact]
    public async Task TheProductionTablesFieldValuesStandUnderTheirHeaders()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        // A tag unique to this run, such as "server-pt-a1b2c3", which the table's global filter
        // later narrows to this one production.
        var tag = "server-pt-" + Guid.NewGuid().ToString("N")[..6];
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var groupId = ctx.OwnerGroups.Single(g => g.Name == "server-Haus").OwnerGroupId;
            var adminId = ctx.Users.Single(u => u.UserName == ServerFactory.AdminName).UserId;
            const int productions = (int)ts_DataPermission.ts_PermissionArea.Production;
            // The permission row is added only if the admin lacks it, so repeated runs add no
            // duplicate.
            if (!ctx.Permissions.Any(p => p.UserId == adminId && p.OwnerGroupId == groupId && p.PermissionArea == productions))
                ctx.Add(new Permission { UserId = adminId, OwnerGroupId = groupId, PermissionArea = productions });
            // A bool field type (no column) sorted before a text field type (a column).
            ProductionFieldType FieldType(string code, short sort, FieldDataType type) => ctx.ProductionFieldTypes.FirstOrDefault(t => t.Code == code)
                ?? new ProductionFieldType { Name = code, Code = code, SectionName = "", SortInSection = sort, DataType = type, IsVisibleIn = ts_DataProductionFieldTypes.FieldVisibility.Production };
            // Only the field data below is saved; the production itself is saved through them.
            var production = new Production { Title = tag, OriginalTitle = tag, OwnerGroupId = groupId,
                Genre = new Genre { Name = tag, MainGenre = new MainGenre { Name = tag } }, DailyScheduleRehearsalSection = new DailyScheduleSection { Name = tag } };
            // Sort keys -2 and -1 put the bool field before the text field; the stored field types
            // are reused when their codes already exist.
            ctx.AddRange(new ProductionFieldData { Production = production, ProductionFieldType = FieldType("server-flag", -2, FieldDataType.Bool), TextValue = "True" },
                new ProductionFieldData { Production = production, ProductionFieldType = FieldType("server-note", -1, FieldDataType.String), TextValue = tag });
            await ctx.SaveChangesAsync();
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), adminId);
        }

        // The global filter narrows the table to the tagged production; the other parameters are
        // empty defaults.
        var table = JsonNode.Parse(await client.GetStringAsync($"api/productions/table?pageSize=10&globalFilter={tag}"
            + "&sorting=[]&columnFilters=[]&columnVisibility={}&columnSizing={}&columnOrder=[]&density=xs"))!;
        // The accessorKey of the "server-note" column has the form "productionFields.N", and N is
        // taken as the value's index.
        var column = (string)table["columns"]!.AsArray().Single(c => (string)c!["header"]! == "server-note")!["accessorKey"]!;
        // The value at that index must be the tag; this fails if the bool field still took up a
        // slot in productionFields, which would push the text to a later index.
        Assert.Equal(tag, (string)Assert.Single(table["data"]!.AsArray())!["productionFields"]![int.Parse(column.Split('.')[1])]!);
    }

    [Fact]
    public async Task TheProductionListAnswersTheRequestedPage()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var groupId = ctx.OwnerGroups.Single(g => g.Name == "server-Haus").OwnerGroupId;
            var adminId = ctx.Users.Single(u => u.UserName == ServerFactory.AdminName).UserId;
            const int productions = (int)ts_DataPermission.ts_PermissionArea.Production;
            if (!ctx.Permissions.Any(p => p.UserId == adminId && p.OwnerGroupId == groupId && p.PermissionArea == productions))
                ctx.Add(new Permission { UserId = adminId, OwnerGroupId = groupId, PermissionArea = productions });
            // Only the productions that are missing are added, so at least two always exist for
            // the paging check.
            foreach (var tag in new[] { "server-pl-a", "server-pl-b" }.Where(t => !ctx.Productions.Any(p => p.Title == t)))
                ctx.Add(new Production { Title = tag, OriginalTitle = tag, OwnerGroupId = groupId,
                    Genre = new Genre { Name = tag, MainGenre = new MainGenre { Name = tag } }, DailyScheduleRehearsalSection = new DailyScheduleSection { Name = tag } });
            await ctx.SaveChangesAsync();
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), adminId);
        }

        // Page 2 with a page size of 1 must hold exactly one item, and at least two pages must be
        // reported.
        var page = JsonNode.Parse(await client.GetStringAsync("api/productions/list?page=2&pageSize=1"))!;
        Assert.Single(page["items"]!.AsArray());
        Assert.True((int)page["totalPages"]! >= 2);
    }

    [Fact]
    public async Task AColumnWithoutARenderTypeHasNone()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);

        var table = JsonNode.Parse(await client.GetStringAsync("api/productions/table?pageSize=10"
            + "&sorting=[]&columnFilters=[]&columnVisibility={}&columnSizing={}&columnOrder=[]&density=xs"))!;
        // The JsonNode indexer returns null both for a missing renderType and for a JSON null, so
        // either one passes.
        Assert.Null(table["columns"]!.AsArray().Single(c => (string)c!["accessorKey"]! == "title")!["renderType"]);
    }
}
