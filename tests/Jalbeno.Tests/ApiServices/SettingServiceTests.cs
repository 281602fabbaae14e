/*
 * Tests how SettingService answers user and global lookups: a user lookup falls back to a global
 * row, and any lookup falls back to the default passed in. Each test stores its rows through
 * ServiceOver. ServiceOver marks user rows with the test's user id and returns a service over a
 * fresh context and a new memory cache, so no cached value carries over from one test to the next.
 * The schema is rebuilt before the class runs and dropped after it.
 */
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.Services;
using LazyCache;
using LazyCache.Providers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.ApiServices;

/// <summary>The settings of the program (a user's rows and the global ones), over a schema of their own and a cache of their own.</summary>
public class SettingServiceTests : IAsyncLifetime
{
    const string Schema = "jalbeno_test_api_settings";
    /// <summary>
    /// This is the id the service is created for and that ServiceOver writes into the Uc column of
    /// each non-global row.
    /// </summary>
    const int UserId = 7;

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    public async Task InitializeAsync()
    {
        // CASCADE clears tables left by an earlier run before the schema is created again and
        // filled with the tables.
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        await ctx.EnsureJalbenoSchemaAsync();
    }

    public Task DisposeAsync() => ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");

    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }

    /// <summary>The rows stored, and a service of the user over them.</summary>
    async Task<SettingService> ServiceOver(params Setting[] rows)
    {
        await using (var ctx = new JalbenoContext(_options))
        {
            ctx.AddRange(rows);
            await ctx.SaveChangesAsync();
            // The save stamps UC with the signed-in user (none here); a user's rows carry the user's id.
            await ctx.Settings.Where(s => !s.IsGlobalSetting).ExecuteUpdateAsync(u => u.SetProperty(s => s.Uc, UserId));
        }
        // The service gets its own context and a cache over a new MemoryCache, so every lookup in
        // a test starts uncached.
        return new SettingService(new JalbenoContext(_options), new CachingService(new MemoryCacheProvider(new MemoryCache(new MemoryCacheOptions()))), UserId);
    }

    [Fact]
    public async Task AValueTypeUserSettingWithoutAUserRowFallsBackToTheGlobalOne()
    {
        // Only a global row exists, yet the user lookup with default false answers true: the
        // global row is consulted before the default.
        var service = await ServiceOver(new Setting { Section = "Test", KeyName = "Flag", DataValue = "True", IsGlobalSetting = true });

        Assert.True(service.GetUserSetting(new SettingsInfo("Test", "Flag"), false));
    }

    [Fact]
    public async Task TheTypeBasedUserLookupReturnsTheStoredValueOrElseTheGlobalOne()
    {
        var service = await ServiceOver(new Setting { Section = "Test", KeyName = "Mine", DataValue = "12" },
            new Setting { Section = "Test", KeyName = "Shared", DataValue = "34", IsGlobalSetting = true });

        // The type-based overload turns the stored text into an int, giving 12 from the user's own
        // row and 34 from the global row where the user has none.
        Assert.Equal(12, service.GetUserSetting(typeof(int), new SettingsInfo("Test", "Mine"), null));
        Assert.Equal(34, service.GetUserSetting(typeof(int), new SettingsInfo("Test", "Shared"), null));
    }

    [Fact]
    public async Task AGlobalLookupWithoutARowReturnsTheDefaultValuePassedIn()
    {
        // With no rows at all, both the global and the user lookup reach the default.
        var service = await ServiceOver();

        Assert.Equal("fallback", service.GetGlobalSetting(new SettingsInfo("Test", "Missing"), "fallback"));
        Assert.Equal("fallback", service.GetUserSetting(new SettingsInfo("Test", "Missing"), "fallback"));
    }

    [Fact]
    public async Task TheTypeBasedGlobalLookupReturnsTheStoredValue()
    {
        var service = await ServiceOver(new Setting { Section = "Test", KeyName = "Shared", DataValue = "34", IsGlobalSetting = true });

        // The global overload converts as well: the stored text 34 comes back equal to the int 34.
        Assert.Equal(34, service.GetGlobalSetting(typeof(int), new SettingsInfo("Test", "Shared"), null));
    }
}
