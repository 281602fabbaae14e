using System.Linq.Expressions;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataTypes.Enums;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Jalbeno.Tests.Server;

/// <summary>
/// The real program (Jalbeno.AppServer's Main) in Development against the PostgreSQL database of
/// appsettings.json (127.0.0.1, jalbeno/jalbeno/jalbeno), with one fake-login user that exists in the database.
/// The type argument only names the program's assembly, whose Main runs (FeatureFlags compiles where Program does not yet).
/// One server for the test classes of the collection <see cref="Collection"/>, which share its database.
/// </summary>
public sealed class ServerFactory : WebApplicationFactory<Jalbeno.AppServer.FeatureFlags>
{
    public const string Collection = "Server";
    public const string UserName = "server-test";
    public const string AdminName = "server-admin", RequesterName = "server-rita", ApproverName = "server-chef";

    static ServerFactory()
    {
        // Program chooses its settings files by this variable, the host by the factory's environment.
        Environment.SetEnvironmentVariable("ASPNETCORE_ENVIRONMENT", "Development");
        Environment.SetEnvironmentVariable("FakeAuthentication__Enabled", "true");
        Environment.SetEnvironmentVariable("FakeAuthentication__Users__0__UserName", UserName);
        Environment.SetEnvironmentVariable("FakeAuthentication__Users__0__Password", "");
        string[] absenceUsers = [AdminName, RequesterName, ApproverName];
        for (var i = 0; i < absenceUsers.Length; i++)
        {
            Environment.SetEnvironmentVariable($"FakeAuthentication__Users__{i + 1}__UserName", absenceUsers[i]);
            Environment.SetEnvironmentVariable($"FakeAuthentication__Users__{i + 1}__Password", "");
        }
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("EncryptionKey")))
            Environment.SetEnvironmentVariable("EncryptionKey", "0123456789abcdef0123456789abcdef");
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseEnvironment("Development");

    /// <summary>The id of the fake-login user, made in the database when missing.</summary>
    public async Task<int> EnsureUserAsync()
    {
        using var scope = Services.CreateScope();
        return (await FindOrAddUser(scope.ServiceProvider.GetRequiredService<JalbenoContext>(), UserName, UserType.User)).UserId;
    }

    /// <summary>
    /// The fake-login user as a member of the given database roles (made when missing, as the seed makes them);
    /// its cached permissions are dropped so that the next request reads them.
    /// </summary>
    public async Task<int> EnsureUserInRolesAsync(params string[] roles)
    {
        using var scope = Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        var user = await FindOrAddUser(ctx, UserName, UserType.User);
        foreach (var name in roles)
        {
            var role = await FindOrAddUser(ctx, name, UserType.DatabaseRole);
            await FindOrAdd(ctx, m => m.UserGroupId == role.UserId && m.UserId == user.UserId,
                () => new UserGroupMember { UserGroupId = role.UserId, UserId = user.UserId });
        }
        UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), user.UserId);
        return user.UserId;
    }

    public sealed record AbsenceData(int AdminId, int RequesterId, int ApproverId, int ShiftTypeId);

    /// <summary>
    /// What the absence jobs need, made when missing: an administrator (member of MasterAdmin), a requester with a
    /// person ("Rita Reger"), an approver, and a shift type to request.
    /// </summary>
    public async Task<AbsenceData> EnsureAbsenceDataAsync()
    {
        using var scope = Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        var shiftType = await FindOrAdd(ctx, t => t.Name == "server-Urlaub",
            () => new ShiftType { Name = "server-Urlaub", TimeAccount = new TimeAccount { Name = "server-Urlaub", YearCloseType = new YearCloseType { Name = "Jahr" } } });
        var salutation = await FindOrAdd(ctx, x => x.Name == "Frau", () => new Salutation { Name = "Frau" });
        var status = await FindOrAdd(ctx, x => x.Name == "server", () => new ActivityStatus { Name = "server", PrintName = "server" });
        var castStatus = await FindOrAdd(ctx, x => x.Name == "server", () => new CastStatus { Name = "server" });
        var group = await FindOrAdd(ctx, x => x.Name == "server-Haus",
            () => new OwnerGroup { Name = "server-Haus", DefaultActivityStatusId = status.ActivityStatusId, DefaultPerformanceCastStatusId = castStatus.CastStatusId });
        var person = await FindOrAdd(ctx, x => x.KeyName == RequesterName, () => new Person
        {
            FirstName = "Rita", LastName = "Reger", KeyName = RequesterName, MatchCode = RequesterName, CompanyName = "",
            SalutationId = salutation.SalutationId, OwnerGroupId = group.OwnerGroupId,
        });
        var masterAdmin = await FindOrAddUser(ctx, "MasterAdmin", UserType.DatabaseRole);
        var admin = await FindOrAddUser(ctx, AdminName, UserType.User);
        await FindOrAdd(ctx, m => m.UserGroupId == masterAdmin.UserId && m.UserId == admin.UserId,
            () => new UserGroupMember { UserGroupId = masterAdmin.UserId, UserId = admin.UserId });
        var requester = await FindOrAddUser(ctx, RequesterName, UserType.User, person.PersonId);
        var approver = await FindOrAddUser(ctx, ApproverName, UserType.User);
        return new AbsenceData(admin.UserId, requester.UserId, approver.UserId, shiftType.ShiftTypeId);
    }

    public sealed record DutyRosterData(int DepartmentId, int PersonId, DateOnly Day);

    /// <summary>
    /// A duty roster department (of the personnel module) with one person under contract who works 08:00-16:00 on
    /// a day in the work plan, made when missing.
    /// </summary>
    public async Task<DutyRosterData> EnsureDutyRosterDataAsync()
    {
        using var scope = Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        var day = new DateOnly(2025, 3, 4);
        await ctx.Database.ExecuteSqlRawAsync("""
            INSERT INTO "DutyRosterTypes" ("DutyRosterTypeId", "Name", "DutyRosterTypeCategory", "IsAlwaysPublic", "LC", "LM")
            VALUES (0, 'Arbeitsplan', 0, false, now(), now()) ON CONFLICT DO NOTHING
            """);
        var status = await FindOrAdd(ctx, x => x.Name == "server", () => new ActivityStatus { Name = "server", PrintName = "server" });
        var castStatus = await FindOrAdd(ctx, x => x.Name == "server", () => new CastStatus { Name = "server" });
        var group = await FindOrAdd(ctx, x => x.Name == "server-Dienstplan", () => new OwnerGroup
            { Name = "server-Dienstplan", Modul = 3, DefaultActivityStatusId = status.ActivityStatusId, DefaultPerformanceCastStatusId = castStatus.CastStatusId });
        var department = await FindOrAdd(ctx, x => x.Name == "server-Technik", () => new Department { Name = "server-Technik", OwnerGroupId = group.OwnerGroupId });
        var workArea = await FindOrAdd(ctx, x => x.Name == "server-Bühne", () => new WorkArea { Name = "server-Bühne", DepartmentId = department.DepartmentId, Note = "", ExternalId = "" });
        var salutation = await FindOrAdd(ctx, x => x.Name == "Herr", () => new Salutation { Name = "Herr" });
        var person = await FindOrAdd(ctx, x => x.KeyName == "server-dieter", () => new Person
        {
            FirstName = "Dieter", LastName = "Dienst", KeyName = "server-dieter", MatchCode = "server-dieter", CompanyName = "",
            SalutationId = salutation.SalutationId, OwnerGroupId = group.OwnerGroupId,
        });
        var contract = await FindOrAdd(ctx, x => x.PersonId == person.PersonId, () => new Jalbeno.Data.Models.Contract
            { PersonId = person.PersonId, ContractTypeId = 1, OwnerGroupId = group.OwnerGroupId, StartDate = new DateOnly(2025, 1, 1), IsPrimaryContract = true });
        await FindOrAdd(ctx, x => x.ContractId == contract.ContractId, () => new ContractDepartment
            { ContractId = contract.ContractId, WorkAreaId = workArea.WorkAreaId, IsMainWorkArea = true, Description = "" });
        var shiftType = await FindOrAdd(ctx, t => t.Name == "server-Dienst",
            () => new ShiftType { Name = "server-Dienst", TimeAccount = new TimeAccount { Name = "server-Arbeitszeit", YearCloseType = new YearCloseType { Name = "Jahr" } } });
        await FindOrAdd(ctx, x => x.ContractId == contract.ContractId && x.Date == day, () => new DutyRoster
        {
            ContractId = contract.ContractId, Date = day, DutyRosterTypeId = 0, StartTime1 = new TimeOnly(8, 0), EndTime1 = new TimeOnly(16, 0),
            WorkingMinutes1 = 480, ShiftTypeId1 = shiftType.ShiftTypeId,
            ShiftNote1 = "", ShiftNote2 = "", ShiftNote3 = "", Note = "", BreakCorridorSettings = "", WorkBreakSettings = "", CalculateTimes = true,
        });
        return new DutyRosterData(department.DepartmentId, person.PersonId, day);
    }

    private static Task<User> FindOrAddUser(JalbenoContext ctx, string name, UserType type, int? personId = null) =>
        FindOrAdd(ctx, u => u.UserName == name, () => new User
        {
            UserName = name, UserType = type, TreePath = "", Note = "", PasswordHash = "", ResetPasswordToken = "", PersonId = personId,
            Lc = DateTime.Now, Lm = DateTime.Now,
        });

    private static async Task<T> FindOrAdd<T>(JalbenoContext ctx, Expression<Func<T, bool>> match, Func<T> create) where T : class
    {
        var found = await ctx.Set<T>().FirstOrDefaultAsync(match);
        if (found != null) return found;
        ctx.Add(found = create());
        await ctx.SaveChangesAsync();
        return found;
    }

    /// <summary>Stores a global setting through the program's settings service, whose database write runs in an async void method.</summary>
    public async Task SetGlobalSettingAsync(string section, string key, bool value)
    {
        using var scope = Services.CreateScope();
        // The scope (and its context) must outlive that write.
        await AsyncVoidWaiter.Run(() => scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new SettingsInfo(section, key), value));
    }

    /// <summary>Runs an action and completes when the async void methods it started have ended (their exceptions fail it).</summary>
    private sealed class AsyncVoidWaiter : SynchronizationContext
    {
        private int _pending;
        private readonly TaskCompletionSource _done = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public override void OperationStarted() => Interlocked.Increment(ref _pending);

        public override void OperationCompleted()
        {
            if (Interlocked.Decrement(ref _pending) == 0) _done.TrySetResult();
        }

        public override void Post(SendOrPostCallback d, object? state) => ThreadPool.QueueUserWorkItem(_ =>
        {
            SetSynchronizationContext(this);
            try { d(state); }
            catch (Exception e) { _done.TrySetException(e); }
        });

        public static Task Run(Action action)
        {
            var waiter = new AsyncVoidWaiter();
            var previous = Current;
            SetSynchronizationContext(waiter);
            waiter.OperationStarted();
            try { action(); }
            finally
            {
                SetSynchronizationContext(previous);
                waiter.OperationCompleted();
            }
            return waiter._done.Task;
        }
    }
}
