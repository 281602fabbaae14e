namespace Jalbeno.Perso.Import.DutyRoster;

/// <summary>The settings of a duty roster import provider that reads tabular data (rows of columns).</summary>
public abstract class TabularDataDutyRosterImportProviderSettings : IDutyRosterImportProviderSettings
{
    public abstract Framework.Validation.ValidationResult Validate();
}
