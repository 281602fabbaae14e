using Jalbeno.Data;

namespace Jalbeno.AppServer;

public class PrintGeneratedDbContextSchemaVersion {
    public static void Print(WebApplication app) {
        using var scope = app.Services.CreateScope();
        var data = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        var nv = data.Nvdata.Single(v => v.ByModulScript == (int)ModulKey.Database);

        var code = $@"
///
/// This file is auto generated, do not edit
/// Generated at {DateTimeOffset.Now}

namespace Jalbeno.ApiServer.SystemService;

public class GeneratedDbContextSchemaVersion {{
	private GeneratedDbContextSchemaVersion() {{ }}
	public int Major {{ get; private set; }}
	public int Minor {{ get; private set; }}
	public string VersionDate {{ get; private set; }}
	public int Build {{ get; private set; }}
	public string LastDbUpdate {{ get; private set; }}

	public static GeneratedDbContextSchemaVersion Instance {{ get; }} =
		new () {{ Major = {nv.Major}, Minor = {nv.Minor}, Build = {nv.Build}, VersionDate = ""{nv.VersionDate}"", LastDbUpdate = ""{nv.LastDatabaseUpdateDate}"" }};
}}
";
        File.WriteAllText("../app-server-modules/Services/SystemService/GeneratedDbContextSchemaVersion.cs", code);
    }
}
