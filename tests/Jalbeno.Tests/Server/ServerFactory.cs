using System.Linq.Expressions;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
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
