using System;

namespace Jalbeno.DataClasses.AttributeClasses
{
    /// <summary>
    /// Marks a property whose changes are written to the history text. Load turns a value saved there back into what
    /// is shown; the plain attribute shows the saved text itself, derived ones may resolve it (e.g. an id to a name).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HistorySaveAttribute : Attribute
    {
        public virtual object Load(string historyValue) => historyValue;
    }
}
