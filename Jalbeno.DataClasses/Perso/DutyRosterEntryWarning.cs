using System.Drawing;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A warning on a duty-roster entry (rest period broken, ...), with its priority and colour.</summary>
    public class DutyRosterEntryWarning : DutyRosterPolicies.IDutyRosterEntryWarning
    {
        public DutyRosterEntryWarning(string message, int priority) : this(message, priority, Color.Empty) { }

        public DutyRosterEntryWarning(string message, int priority, Color color)
        {
            Message = message;
            Priority = priority;
            Color = color;
        }

        /// <summary>As above; no colour when none is given.</summary>
        public DutyRosterEntryWarning(string message, int priority, Color? color) : this(message, priority, color ?? Color.Empty) { }

        public string Message { get; }
        public int Priority { get; }
        public Color Color { get; }
        /// <summary>The shift of the day the warning refers to.</summary>
        public int ShiftIndex { get; init; }

        public string Text => Message;

        public override string ToString() => Message;
    }
}
