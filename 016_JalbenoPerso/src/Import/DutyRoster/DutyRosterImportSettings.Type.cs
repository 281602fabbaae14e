using Jalbeno.Core.Import;

namespace Jalbeno.Perso.Import.DutyRoster;

// The class DutyRosterImportSettings itself (the file DutyRosterImportSettings.cs holds its event argument classes).
/// <summary>The settings of a duty roster import: the data import settings that each provider's settings extend.</summary>
public abstract class DutyRosterImportSettings : DataImportSettings
{
}
