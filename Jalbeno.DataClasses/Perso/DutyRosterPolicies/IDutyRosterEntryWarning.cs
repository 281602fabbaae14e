using System.Drawing;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>A warning a roster rule gives on an entry: its text, priority (lower is more important) and colour.</summary>
    public interface IDutyRosterEntryWarning
    {
        string Text { get; }
        int Priority { get; }
        Color Color { get; }
    }
}
