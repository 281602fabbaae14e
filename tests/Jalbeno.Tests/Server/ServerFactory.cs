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
/// </summary>
public sealed class ServerFactory : WebApplicationFactory<Jalbeno.AppServer.FeatureFlags>
{
    public const string UserName = "server-test";

    static ServerFactory()
    {
        // Program chooses its settings files by this variable, the host by the factory's environment.
        Environment.SetEnvironmentVariable("ASPNETCORE_ENVIRONMENT", "Development");
        Environment.SetEnvironmentVariable("FakeAuthentication__Enabled", "true");
        Environment.SetEnvironmentVariable("FakeAuthentication__Users__0__UserName", UserName);
        Environment.SetEnvironmentVariable("FakeAuthentication__Users__0__Password", "");
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("EncryptionKey")))
            Environment.SetEnvironmentVariable("EncryptionKey", "0123456789abcdef0123456789abcdef");
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseEnvironment("Development");

    /// <summary>The id of the fake-login user, made in the database when missing.</summary>
    public async Task<int> EnsureUserAsync()
    {
        using var scope = Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        var user = await ctx.Users.SingleOrDefaultAsync(u => u.UserName == UserName);
        if (user == null)
        {
            user = new User
            {
                UserName = UserName, UserType = UserType.User, TreePath = "", Note = "", PasswordHash = "", ResetPasswordToken = "",
                Lc = DateTime.Now, Lm = DateTime.Now,
            };
            ctx.Users.Add(user);
            await ctx.SaveChangesAsync();
        }
        return user.UserId;
    }

    public void SetGlobalSetting(string section, string key, bool value)
    {
        using var scope = Services.CreateScope();
        scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new SettingsInfo(section, key), value);
    }
}
