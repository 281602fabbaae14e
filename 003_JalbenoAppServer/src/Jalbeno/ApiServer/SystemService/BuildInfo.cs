/*
 * Holds build metadata in one static instance, Value, preset with fixed values; the field and its
 * properties are public and settable, so any code may replace or change them.
 */
namespace Jalbeno.ApiServer.SystemService;

public class BuildInfo
{
	public static BuildInfo Value = new BuildInfo()
	{
		BuildId        = 2805,
		SourceBranch   = @"refs/heads/releases/4.245",
		SourceVersion  = @"e474e21b90006bd2adfa11102d11c568a6c24fd4",
		BuildNumber    = @"245.99",
		BuildTime      = DateTimeOffset.Parse("2024-11-18T08:04:31.0632874+00:00"),
		IsPrerelease = false
	};

	public string SourceBranch { get; set; }
	public string SourceVersion { get; set; }
	public long BuildId { get; set; }
	public string BuildNumber { get; set; }
	public DateTimeOffset BuildTime { get; set; }
	public bool IsPrerelease { get; set; }
}
