using Jalbeno.DataClasses.Plan;
using Jalbeno.Export;
using Xunit;

namespace Jalbeno.Tests.Legacy;

public class ExportSettingsTests
{
    private sealed class FakeExport(string name, string version) : ActivityExportBase
    {
        public override IExportFileFormat[] SupportedExportFormats => [];
        public override string Name => name;
        public override string Version => version;
        public override string Revision => "0";
        public override ExportResult DoExport(IPlanExport settings) => throw new NotSupportedException();
    }

    [Fact]
    // An export's upgrades are the newer versions of the same export, oldest first; nothing is newer than the newest.
    public void UpgradesAreTheNewerVersionsOfTheSameExport()
    {
        var v1 = new FakeExport("Jalbeno - CSV", "1");
        var v2 = new FakeExport("Jalbeno - CSV", "2");
        var v3 = new FakeExport("Jalbeno - CSV", "3");
        var manager = new ExportManager([v3, new FakeExport("Eventim", "5"), v1, v2]);

        Assert.Equal(new IActivityExport[] { v2, v3 }, manager.GetPossibleUpgrades(v1));
        Assert.Empty(manager.GetPossibleUpgrades(v3));
    }

    [Fact]
    // An export keeps its own settings as XML; settings of another export kind read as none.
    public void StoredSettingsAreReadBackOnlyAsTheirOwnKind()
    {
        var export = new ts_DataPlanExport();
        Assert.Null(export.GetCsvExportSettings());

        export.SetCsvExportSettingsSettings(new CsvExportSettings { DataSettings = new ExportDataSettings { ValueSeparator = ';', ExportBJB = false } });

        var read = export.GetCsvExportSettings();
        Assert.Equal(';', read.DataSettings.ValueSeparator);
        Assert.False(read.DataSettings.ExportBJB);
        Assert.Null(export.GetJalbenoExportProductionRootSettings());
    }

    [Fact]
    // The separator is the first stored character, a comma when none is stored.
    public void ValueSeparatorDefaultsToComma()
    {
        var export = new ts_DataPlanExport();
        Assert.Equal(',', export.ValueSeparator);
        export.ValueSeparator = '\t';
        Assert.Equal('\t', export.ValueSeparator);
    }

    [Fact]
    // The export folder expands environment variables; without a folder the export writes to the temp folder.
    public void ExportPathIsResolved()
    {
        Environment.SetEnvironmentVariable("JALBENO_LEGACY_EXPORT_TEST", "/tmp/legacy-export");
        Assert.Equal("/tmp/legacy-export/out", new ts_DataPlanExport { ExportPfad = "%JALBENO_LEGACY_EXPORT_TEST%/out" }.GetResolvedExportPath());
        Assert.Equal(Path.GetFullPath(Path.GetTempPath()), new ts_DataPlanExport().GetResolvedExportPath());
    }
}
