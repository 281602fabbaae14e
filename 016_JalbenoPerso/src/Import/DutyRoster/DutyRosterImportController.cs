namespace Jalbeno.Perso.Import.DutyRoster;

/// <summary>Runs a duty roster import of a provider (<see cref="IDutyRosterImportProvider.CreateImportController"/>).</summary>
public abstract class DutyRosterImportController
{
}
