/*
 * Checks the web-calendar routes against the started server in three tests. The first test expects
 * exactly one profile data provider. The second test seeds, inside a DI scope, a production with
 * an activity on a random near day, a cast of the requester, a season permission for that day and
 * an absence. It then adds a personal profile through the route and a shared profile directly in
 * the database, and checks both iCalendar exports, an unknown profile, and the profile lists for a
 * signed-in and an anonymous caller. The third test checks that, without a Referer, the shared
 * link uses the request's host.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>
/// The web calendar's provider manager is made by DI with the registered providers; a personal profile
/// exports the user's casts and absences of the stored period as an iCalendar file. It is no shared profile,
/// signed in or not, where a profile without an owner is one (the licence refusal keeps the personal list empty).
/// The shared public-activity profile reads its stored filter and writes its subject template's fields.
/// </summary>
[Collection(ServerFactory.Collection)]
public class WebCalendarRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task ThePersonalProfileDataProviderIsOffered()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.RequesterName);
        var providers = JsonNode.Parse(await client.GetStringAsync("api/web-calendar/get-profile-data-providers"))!.AsArray();
        // Assert.Single fails unless exactly one provider is listed.
        var provider = Assert.Single(providers)!;
        Assert.Equal(("PersonalAppointmentsWebCalendarProvider", "2.0"), ((string)provider["id"]!, (string)provider["version"]!));
    }

    [Fact]
    public async Task APersonalProfileExportsTheStoredCastAndAbsenceAndAnUnknownProfileNothing()
    {
        var data = await factory.EnsureAbsenceDataAsync();
        var client = await RouteClient.SignIn(factory, ServerFactory.RequesterName);
        // Random.Next(1, 20) excludes 20, so the day lies 1 to 19 days ahead, inside the profile's
        // 30-day daysOffsetInFuture window set below.
        var day = DateOnly.FromDateTime(DateTime.Today).AddDays(Random.Shared.Next(1, 20));
        // Every seeded name uses this tag, so the SUMMARY assertions can only match rows from this
        // test.
        var tag = "server-wc-" + Guid.NewGuid().ToString("N")[..6];
        int stageId;
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // The requester's user must be linked to a person, or .Value throws.
            var personId = (await ctx.Users.SingleAsync(u => u.UserId == data.RequesterId)).PersonId!.Value;
            var production = new Production { Title = tag, OriginalTitle = tag, OwnerGroupId = -1,
                Genre = new Genre { Name = tag, MainGenre = new MainGenre { Name = tag } }, DailyScheduleRehearsalSection = new DailyScheduleSection { Name = tag } };
            var activity = new Activity { Production = production, ActivityStatusId = 1, VariantId = 0, Date = day, Location = new Location { Name = tag, ShortName = tag },
                ActivityType = new ActivityType { Name = "Vorstellung", ShortName = tag }, StartTime = day.ToDateTime(new TimeOnly(19, 30)), EndTime = day.ToDateTime(new TimeOnly(22, 0)) };
            var role = new Role { Name = tag, Production = production, OwnerGroupId = -1, RoleType = new RoleType { Name = tag, RoleTypeCategory = new RoleTypeCategory { Name = tag } } };
            // The season spans only the seeded day, so the requester's permission covers exactly
            // that activity; the PersonStatus uses the seeded shift type as the absence.
            ctx.AddRange(new Cast { Activity = activity, Role = role, PersonId = personId, CastStatusId = 1 },
                new SeasonPermission { UserId = data.RequesterId, Season = new Season { Name = tag, StartDate = day, EndDate = day } },
                new PersonStatus { PersonId = personId, ShiftTypeId = data.ShiftTypeId, StartDate = day, EndDate = day });
            await ctx.SaveChangesAsync();
            // LocationId is read only after SaveChangesAsync because the new location's key is
            // generated on insert. It becomes the one stage in the shared profile's filter.
            stageId = activity.LocationId;
            // The requester's permissions (with the seasons she may see) are read again.
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), data.RequesterId);
        }

        var added = await client.PostAsJsonAsync("api/web-calendar/add-personal-web-calendar-profile", new
        {
            profile = new { name = "server-Rita", description = "", webCalendarProfileDataProviderId = "" },
            settings = new { includeCastAppointments = true, includeAbsenceAppointments = true, daysOffsetInFuture = 30 },
        });
        // The response body is the new personal profile's GUID, which addresses its export.
        var id = await added.Content.ReadFromJsonAsync<Guid>();
        var shared = Guid.NewGuid();
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var profile = new WebCalendarProfile { Name = tag, Description = "" };
            var entry = ctx.Add(profile);
            // A known PublicProfileId makes this profile shared and lets the test fetch its export
            // and find it in the lists.
            entry.Property("PublicProfileId").CurrentValue = shared;
            entry.Property("WebCalendarDataProvider").CurrentValue = "PublicActivityWebCalendarDataProvider";
            // The filter names only the seeded stage. The test expects the subject template to
            // produce "Vorstellung: {tag} ({day:yyyy-MM-dd})": the long type name with ": "
            // appended, then the title, then the date in that format.
            entry.Property("WebCalendarDataProviderSettings").CurrentValue = $"<PublicActivityWebCalendarSettings><ActivityFilter><Stages><int>{stageId}</int></Stages></ActivityFilter>"
                + "<SubjectFormat>[typeNameLong§f_: ][title] ([date§format_yyyy-MM-dd])</SubjectFormat></PublicActivityWebCalendarSettings>";
            await ctx.SaveChangesAsync();
        }
        var calendar = await client.GetStringAsync($"api/web-calendar/export/{id}");
        Assert.StartsWith("BEGIN:VCALENDAR", calendar);
        // The personal export's summary is expected to be the activity type followed by the tag,
        // and its start is expected in the form {day:yyyyMMdd}T1930.
        Assert.Contains($"SUMMARY:Vorstellung {tag}", calendar);
        Assert.Contains($"{day:yyyyMMdd}T1930", calendar);
        // The seeded absence is expected to appear under this summary.
        Assert.Contains("SUMMARY:server-Urlaub", calendar);
        // An unknown profile id answers an empty body rather than an error status.
        Assert.Empty(await client.GetStringAsync($"api/web-calendar/export/{Guid.NewGuid()}"));
        // A new client has no sign-in, so the shared profile's export must work without one.
        Assert.Contains($"SUMMARY:Vorstellung: {tag} ({day:yyyy-MM-dd})", await factory.CreateClient().GetStringAsync($"api/web-calendar/export/{shared}"));
        // For both the signed-in and the anonymous caller, the personal profile must not be
        // listed, while the shared one must be.
        foreach (var caller in new[] { client, factory.CreateClient() })
        {
            caller.DefaultRequestHeaders.Referrer = caller.BaseAddress; // as the web client sends it: the links are made from it
            var profiles = JsonNode.Parse(await caller.GetStringAsync("api/web-calendar/get-profiles"))!;
            Assert.DoesNotContain(id.ToString(), profiles.ToJsonString());
            Assert.Contains(profiles["sharedProfiles"]!.AsArray(), p => (Guid)p!["id"]! == shared);
        }
    }

    [Fact]
    public async Task WithoutARefererTheLinksUseTheRequestsHost()
    {
        var shared = Guid.NewGuid();
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var entry = ctx.Add(new WebCalendarProfile { Name = "server-ohne-Referer", Description = "" });
            entry.Property("PublicProfileId").CurrentValue = shared;
            entry.Property("WebCalendarDataProvider").CurrentValue = "PublicActivityWebCalendarDataProvider";
            // Empty provider settings are enough here because only the link is checked.
            entry.Property("WebCalendarDataProviderSettings").CurrentValue = "";
            await ctx.SaveChangesAsync();
        }
        var client = factory.CreateClient();
        var profiles = JsonNode.Parse(await client.GetStringAsync("api/web-calendar/get-profiles"))!["sharedProfiles"]!.AsArray();
        var link = (string)profiles.Single(p => (Guid)p!["id"]! == shared)!["externalLink"]!;
        // Only scheme, host and port are compared, so any path the link carries does not matter.
        Assert.Equal(client.BaseAddress!.GetLeftPart(UriPartial.Authority), new Uri(link).GetLeftPart(UriPartial.Authority));
    }
}
