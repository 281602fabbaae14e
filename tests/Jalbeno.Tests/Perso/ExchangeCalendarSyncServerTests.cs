using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>An Exchange calendar sync job through api/AutomaticBackgroundJobDefinitions, into the stand-in Exchange server.</summary>
[Collection(ServerFactory.Collection)]
public class ExchangeCalendarSyncServerTests(ServerFactory factory)
{
    private const string Route = "api/AutomaticBackgroundJobDefinitions/";
    private const string Email = "dieter.dienst@server-test.invalid";

    [Fact]
    public async Task AnExchangeJobWritesThePersonsDutiesIntoTheCalendarAndUpdatesThemOnTheNextRun()
    {
        var data = await factory.EnsureDutyRosterDataAsync();
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            if (!await ctx.Set<PersonContactData>().AnyAsync(c => c.PersonId == data.PersonId && c.DataValue == Email))
            {
                var type = await ctx.Set<CommunicationType>().FirstOrDefaultAsync(t => t.Medium == KomTyp.kMail)
                    ?? new CommunicationType { Name = "E-Mail", Format = "", Medium = KomTyp.kMail };
                ctx.Add(new PersonContactData { PersonId = data.PersonId, CommunicationType = type, DataValue = Email, Note = "" });
                await ctx.SaveChangesAsync();
            }
            // The job reads its connection from the "Exchange" section; the stand-in server answers for any address.
            scope.ServiceProvider.GetRequiredService<IConfiguration>()["Exchange:ServiceUrl"] = "https://127.0.0.1/EWS/Exchange.asmx";
        }
        await factory.EnsureUserInRolesAsync("JobManagement");
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();

        var job = await client.GetFromJsonAsync<JsonObject>(Route + "get-new-job-template?jobType=ExchangeJob");
        job!["name"] = "exchange-" + Guid.NewGuid().ToString("N")[..8];
        job["isActive"] = false;
        var settings = job["settings"]!;
        settings["departmentIds"] = new JsonArray(data.DepartmentId);
        settings["synchronisationRangeStart"] = data.Day.DayNumber - DateOnly.FromDateTime(DateTime.Today).DayNumber;
        settings["synchronisationRangeLength"] = 1;
        settings["calendarName"] = "Dienste";
        settings["subjectFormat"] = "Dienst";
        var jobId = (int)(await (await client.PostAsJsonAsync(Route + "create", job)).Content.ReadFromJsonAsync<JsonObject>())!["jobId"]!;
        (await client.PostAsJsonAsync(Route + "activate", new { jobId })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync(Route + "trigger-once", new { jobId })).EnsureSuccessStatusCode();

        var day = data.Day.ToDateTime(TimeOnly.MinValue);
        var appointment = Assert.Single(await WaitForAppointments(day, "Dienst"));
        Assert.Equal((day.AddHours(8), day.AddHours(16)), (appointment.Start, appointment.End));

        // A second run updates the appointment it wrote (found by its Jalbeno id) instead of adding another.
        job["jobId"] = jobId;
        settings["subjectFormat"] = "Dienst neu";
        (await client.PostAsJsonAsync(Route + "update", job)).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync(Route + "trigger-once", new { jobId })).EnsureSuccessStatusCode();
        var updated = await WaitForAppointments(day, "Dienst neu");
        (await client.PostAsJsonAsync(Route + "delete", new { jobId })).EnsureSuccessStatusCode();
        Assert.Equal([appointment.Id.UniqueId], updated.Select(a => a.Id.UniqueId));
    }

    /// <summary>The appointments of the person's calendar "Dienste" on the day, once one has the subject.</summary>
    private static async Task<List<Appointment>> WaitForAppointments(DateTime day, string subject)
    {
        var service = new ExchangeService { ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, Email) };
        var calendar = await CalendarFolder.Bind(service, new FolderId(WellKnownFolderName.Calendar, Email));
        List<Appointment> found = [];
        for (var i = 0; i < 60 && !found.Any(a => a.Subject == subject); i++)
        {
            await Task.Delay(1000);
            var folder = (await calendar.FindFolders(new FolderView(10))).OfType<CalendarFolder>().FirstOrDefault(f => f.DisplayName == "Dienste");
            if (folder != null) found = (await folder.FindAppointments(new CalendarView(day, day.AddDays(1)))).Items;
        }
        return found;
    }
}
