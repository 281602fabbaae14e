using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>One shift slot of a duty-roster day: its times (null when it has none), note and shift/absence type.</summary>
    public interface IShift
    {
        Zeitraum? Period { get; }
        string Note { get; }
        IAbsentStatus AbsentShift { get; }
    }
}
