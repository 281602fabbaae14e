/*
 * Describes one cast change: a non-null new cast, an optional old cast, a settable history note,
 * and flags for new, changed and time-changed.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
    public interface ICastChange
    {
        [NotNull]
        ts_DataCast NewCast { get; }

        [CanBeNull]
        ts_DataCast OldCast { get; }

        [CanBeNull]
        string HistoryNote { get; set; }

        bool IsNew { get; }

        bool IsChange { get; }

        bool HasTimeChanged { get; }
    }
}
