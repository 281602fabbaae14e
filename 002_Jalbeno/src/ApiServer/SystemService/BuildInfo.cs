/*
 * Exposes metadata about the build that produced this server through one shared static instance:
 * source branch, commit, build id and number, build time and prerelease flag.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace Jalbeno.ApiServer.SystemService;

public class BuildInfo
{
    public string SourceBranch { get; set; }
    public string SourceVersion { get; set; }
    public long BuildId { get; set; }
    public string BuildNumber { get; set; }
    public DateTimeOffset BuildTime { get; set; }
    public bool IsPrerelease { get; set; }

    /// <summary>
    /// Values are literals set when the type initializes, not read from the environment at runtime.
    /// </summary>
    public static BuildInfo Value = new()
    {
        SourceBranch = "refs/heads/bugfixes/21645",
        BuildId = 3662,
        BuildNumber = "246.286",
        SourceVersion = "8af970f3be20d0c2a9715f140690536dfc9193a9",
        BuildTime = DateTimeOffset.Parse("2025-02-13T13:52:55.7574384+00:00"),
        IsPrerelease = false,
    };
}
