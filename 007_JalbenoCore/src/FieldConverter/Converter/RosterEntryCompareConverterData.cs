using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// One day of a duty roster as it was (Old) and as it is now (New); either side may be missing.
    /// </summary>
    public class RosterEntryCompareConverterData
    {
        public RosterEntryCompareConverterData([CanBeNull] DutyDay oldEntry, [CanBeNull] DutyDay newEntry)
        {
            OldEntry = oldEntry;
            NewEntry = newEntry;
        }

        [CanBeNull]
        public DutyDay OldEntry { get; }

        [CanBeNull]
        public DutyDay NewEntry { get; }
    }
}
