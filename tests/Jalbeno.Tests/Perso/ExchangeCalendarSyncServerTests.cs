/*
 * Drives the Exchange calendar job end to end through the HTTP API. RunJobAsync signs in and
 * creates, activates and triggers a job for one department and day. WaitForAppointments then polls
 * the impersonated mailbox's calendar "Dienste" until an appointment with the expected subject
 * appears. The first test reruns the job with a new subject and expects the same appointment to be
 * updated. The second test adds a second person whose contract, salary rule, status and
 * entitlement are reached through the subject's placeholders. Each test deletes its job once the
 * appointments are read.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Perso;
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
    /// <summary>
    /// Base route of the job API; the operation name, such as create or trigger-once, is appended.
    /// </summary>
    private const string Route = "api/AutomaticBackgroundJobDefinitions/";
    /// <summary>
    /// The mailbox of the roster's person, and the mailbox WaitForAppointments reads unless given
    /// another.
    /// </summary>
    private const string Email = "dieter.dienst@server-test.invalid";

    [Fact]
    public async Task AnExchangeJobWritesThePersonsDutiesIntoTheCalendarAndUpdatesThemOnTheNextRun()
    {
        // Supplies the person, department and day of a roster shift from 08:00 to 16:00, as the
        // asserts below expect.
        var data = await factory.EnsureDutyRosterDataAsync();
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // The factory and database are shared, so the contact is added only when missing; a
            // later run would otherwise store a second copy of the address.
            if (!await ctx.Set<PersonContactData>().AnyAsync(c => c.PersonId == data.PersonId && c.DataValue == Email))
            {
                // Reuses any stored mail communication type, else a new one is saved together with
                // the contact.
                var type = await ctx.Set<CommunicationType>().FirstOrDefaultAsync(t => t.Medium == KomTyp.kMail)
                    ?? new CommunicationType { Name = "E-Mail", Format = "", Medium = KomTyp.kMail };
                ctx.Add(new PersonContactData { PersonId = data.PersonId, CommunicationType = type, DataValue = Email, Note = "" });
                await ctx.SaveChangesAsync();
            }
        }
        // A random suffix gives this run's job a name of its own.
        var (client, job, jobId) = await RunJobAsync(data, "exchange-" + Guid.NewGuid().ToString("N")[..8], "Dienst");

        // Midnight of the roster day, both for the calendar view and for the expected times.
        var day = data.Day.ToDateTime(TimeOnly.MinValue);
        // The calendar must hold exactly one appointment on that day.
        var appointment = Assert.Single(await WaitForAppointments(day, "Dienst"));
        // The appointment takes the shift's times, 08:00 to 16:00.
        Assert.Equal((day.AddHours(8), day.AddHours(16)), (appointment.Start, appointment.End));

        // A second run updates the appointment it wrote (found by its Jalbeno id) instead of adding another.
        job["jobId"] = jobId;
        // The template JSON is reused for the update; jobId picks the job, and the new subject
        // lets the wait tell the second run's result from the first.
        job["settings"]!["subjectFormat"] = "Dienst neu";
        (await client.PostAsJsonAsync(Route + "update", job)).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync(Route + "trigger-once", new { jobId })).EnsureSuccessStatusCode();
        // Waits until the second run's subject shows up.
        var updated = await WaitForAppointments(day, "Dienst neu");
        (await client.PostAsJsonAsync(Route + "delete", new { jobId })).EnsureSuccessStatusCode();
        // One appointment with the first one's unique id means it was changed in place, not
        // written again.
        Assert.Equal([appointment.Id.UniqueId], updated.Select(a => a.Id.UniqueId));
    }

    /// <summary>
    /// The subject reaches a person's contracts through the shift's qualifications (her basic cast in the
    /// production played that day): the contract fee (IContractService: a monthly salary of 1000 from January to March)
    /// and the scheduled days of her person statuses of the category (IPersStateService: 3 days), and what remains of
    /// the category's entitlement in the year (PersStatusEntitlement.GetRemainingDaysTotal: 30 entitled - 3 approved).
    /// </summary>
    [Fact]
    public async Task AnExchangeJobWritesTheContractFeeAndThePersonStatusDaysOfTheSubject()
    {
        // Also needs the absence data, whose shift type gives the person status and its account.
        var data = await factory.EnsureDutyRosterDataAsync();
        var absence = await factory.EnsureAbsenceDataAsync();
        // The tag makes every name and the mailbox address unique to this run.
        var tag = "server-fee-" + Guid.NewGuid().ToString("N")[..6];
        var email = tag + "@server-test.invalid";
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var dieter = await ctx.Set<Person>().SingleAsync(p => p.PersonId == data.PersonId);
            // The existing roster row of that day, loaded with its contract's departments,
            // supplies the work area and the shift type.
            var roster = await ctx.Set<DutyRoster>().Include(r => r.Contract).ThenInclude(c => c.ContractDepartments).FirstAsync(r => r.Contract.PersonId == data.PersonId && r.Date == data.Day);
            var person = new Person { FirstName = "Frieda", LastName = "Gage", KeyName = tag, MatchCode = tag, CompanyName = "", SalutationId = dieter.SalutationId, OwnerGroupId = dieter.OwnerGroupId };
            var contract = new Jalbeno.Data.Models.Contract { Person = person, ContractTypeId = 1, OwnerGroupId = dieter.OwnerGroupId, StartDate = new DateOnly(2025, 1, 1), EndDate = new DateOnly(2025, 12, 31), IsPrimaryContract = true };
            // Same work area as the existing contract, so the job's department filter takes in the
            // new contract too.
            contract.ContractDepartments.Add(new ContractDepartment { WorkAreaId = roster.Contract.ContractDepartments.First().WorkAreaId, IsMainWorkArea = true, Description = "" });
            var engagement = new ContractEngagement { Contract = contract };
            var group = new OwnerGroup { Name = tag, Modul = 1, DefaultActivityStatusId = 1, DefaultPerformanceCastStatusId = 1 };
            var production = new Production { Title = tag, OriginalTitle = tag, OwnerGroup = group,
                Genre = new Genre { Name = tag, MainGenre = new MainGenre { Name = tag } }, DailyScheduleRehearsalSection = new DailyScheduleSection { Name = tag } };
            var role = new Role { Name = tag, Production = production, OwnerGroup = group, RoleType = new RoleType { Name = tag, RoleTypeCategory = new RoleTypeCategory { Name = tag } } };
            // A salary of 1000 per month from January to March adds up to the 3000 the subject
            // expects; the status from 10 to 12 March gives its 3 scheduled days.
            ctx.AddRange(engagement, new BasicCast { Role = role, Person = person },
                new ContractSalaryRule { Contract = contract, ContractEngagement = engagement, AccountId = (await ctx.Set<ShiftType>().SingleAsync(t => t.ShiftTypeId == roster.ShiftTypeId1)).TimeAccountId,
                    SalaryPro = 1, SalaryValue = 1000, StartDate = new DateOnly(2025, 1, 1), EndDate = new DateOnly(2025, 3, 31), Note = "" },
                new Activity { Production = production, ActivityStatusId = 1, VariantId = 0, Date = data.Day, Location = new Location { Name = tag, ShortName = tag },
                    ActivityType = new ActivityType { Name = "Vorstellung", ShortName = tag }, StartTime = data.Day.ToDateTime(new TimeOnly(19, 30)), EndTime = data.Day.ToDateTime(new TimeOnly(22, 0)) },
                new DutyRoster { Contract = contract, Date = data.Day, DutyRosterTypeId = 0, StartTime1 = new TimeOnly(8, 0), EndTime1 = new TimeOnly(16, 0), WorkingMinutes1 = 480,
                    ShiftTypeId1 = roster.ShiftTypeId1, ShiftNote1 = "", ShiftNote2 = "", ShiftNote3 = "", Note = "", BreakCorridorSettings = "", WorkBreakSettings = "", CalculateTimes = true },
                new PersonStatus { Person = person, ShiftTypeId = absence.ShiftTypeId, StartDate = new DateOnly(2025, 3, 10), EndDate = new DateOnly(2025, 3, 12), ApprovalStatus = eStatusStatus.approved },
                new PersonContactData { Person = person, DataValue = email,
                    CommunicationType = await ctx.Set<CommunicationType>().FirstOrDefaultAsync(t => t.Medium == KomTyp.kMail) ?? new CommunicationType { Name = "E-Mail", Format = "", Medium = KomTyp.kMail }, Note = "" });
            // The year's entitlement of the status's account, booked in the year's first month (016's EntitlementCalculations.AddOrSetTimeAccount).
            ctx.Add(new TimeAccountMonthValue { Contract = contract, TimeAccountId = (await ctx.Set<ShiftType>().SingleAsync(t => t.ShiftTypeId == absence.ShiftTypeId)).TimeAccountId })
                .CurrentValues.SetValues(new Dictionary<string, object> { ["ZmType"] = (int)ts_DataTimeAccountMonthValue.eZmType.Entitlement, ["DataValue"] = 30d, ["YearMonth"] = 202501 });
            // All new rows, including the 30 entitled days booked for January 2025, are stored in
            // one save.
            await ctx.SaveChangesAsync();
        }
        // Each placeholder follows the shift's qualifications to the person's contracts and prints
        // one value.
        var (client, _, jobId) = await RunJobAsync(data, tag,
            "[shift.Qualifications:[person.contracts:[totalFee]]] / [shift.Qualifications:[person.contracts:[contractPeriodPersStatus:[scheduledDays]]]] / [shift.Qualifications:[person.contracts:[contractPeriodPersStatus:[RemainingCreditTotal]]]]");

        // Expected text, formatted with the current culture: fee 3000, 3 status days, and 30 - 3 =
        // 27 remaining days.
        var subject = (3000d).ToString("N2") + " / 3 / " + (27d).ToString("n1");
        // Read from the new person's own mailbox, not the default one.
        var appointments = await WaitForAppointments(data.Day.ToDateTime(TimeOnly.MinValue), subject, email);
        (await client.PostAsJsonAsync(Route + "delete", new { jobId })).EnsureSuccessStatusCode();
        // Only one appointment, carrying that subject.
        Assert.Equal([subject], appointments.Select(a => a.Subject));
    }

    /// <summary>
    /// Signs in as a job manager and makes, activates and triggers an Exchange job that writes the department's duties
    /// of the day into the calendar "Dienste" with the subject.
    /// </summary>
    private async Task<(HttpClient Client, JsonObject Job, int JobId)> RunJobAsync(ServerFactory.DutyRosterData data, string name, string subjectFormat)
    {
        // The job reads its connection from the "Exchange" section; the stand-in server answers for any address.
        factory.Services.GetRequiredService<IConfiguration>()["Exchange:ServiceUrl"] = "https://127.0.0.1/EWS/Exchange.asmx";
        // The user gets the job role before signing in.
        await factory.EnsureUserInRolesAsync("JobManagement");
        var client = factory.CreateClient();
        (await client.PostAsJsonAsync("api/account/fake-login", new { userName = ServerFactory.UserName, password = "" })).EnsureSuccessStatusCode();
        // The server's template for an Exchange job supplies every field; only the ones below are
        // changed.
        var job = await client.GetFromJsonAsync<JsonObject>(Route + "get-new-job-template?jobType=ExchangeJob");
        job!["name"] = name;
        // Created inactive and switched on by the activate call below.
        job["isActive"] = false;
        var settings = job["settings"]!;
        settings["departmentIds"] = new JsonArray(data.DepartmentId);
        // The range start is days from today: a roster day 3 days ahead gives 3, one in the past a
        // negative number.
        settings["synchronisationRangeStart"] = data.Day.DayNumber - DateOnly.FromDateTime(DateTime.Today).DayNumber;
        // One day long, so only the roster day is synchronised.
        settings["synchronisationRangeLength"] = 1;
        settings["calendarName"] = "Dienste";
        settings["subjectFormat"] = subjectFormat;
        // The create call answers with the new job's id.
        var jobId = (int)(await (await client.PostAsJsonAsync(Route + "create", job)).Content.ReadFromJsonAsync<JsonObject>())!["jobId"]!;
        (await client.PostAsJsonAsync(Route + "activate", new { jobId })).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync(Route + "trigger-once", new { jobId })).EnsureSuccessStatusCode();
        // The client stays signed in, and the job JSON is handed back so a test can post it again
        // for an update.
        return (client, job, jobId);
    }

    /// <summary>The appointments of the person's calendar "Dienste" on the day, once one has the subject.</summary>
    private static async Task<List<Appointment>> WaitForAppointments(DateTime day, string subject, string email = Email)
    {
        // Reads the mailbox as its owner through impersonation.
        var service = new ExchangeService { ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, email) };
        // Binds the root calendar folder; the job's calendar is looked up below it.
        var calendar = await CalendarFolder.Bind(service, new FolderId(WellKnownFolderName.Calendar, email));
        List<Appointment> found = [];
        // Up to 60 tries one second apart; stops as soon as any appointment has the subject.
        for (var i = 0; i < 60 && !found.Any(a => a.Subject == subject); i++)
        {
            // The delay comes first, so the triggered job gets time to run before the first look.
            await Task.Delay(1000);
            // Only the first 10 child folders are searched for "Dienste"; until the job has made
            // it, nothing is found.
            var folder = (await calendar.FindFolders(new FolderView(10))).OfType<CalendarFolder>().FirstOrDefault(f => f.DisplayName == "Dienste");
            // Appointments from the day's midnight to the next midnight.
            if (folder != null) found = (await folder.FindAppointments(new CalendarView(day, day.AddDays(1)))).Items;
        }
        // After a minute without the subject the last list is returned anyway, and the caller's
        // asserts fail.
        return found;
    }
}
