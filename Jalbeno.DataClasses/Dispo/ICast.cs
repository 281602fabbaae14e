using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A person in a role of an activity, as plans and fee lists show it (a cast, a possible cast, a fee item).</summary>
    public interface ICast
    {
        int CastId { get; }
        ts_DataActivity Activity { get; }
        ts_DataRole Role { get; }
        ts_DataPerson Person { get; }
        ts_DataContract Contract { get; }
        ts_DataCastStatus CastStatus { get; }
        Zeitraum Period { get; }
        /// <summary>The period with the cast's start and end offsets applied.</summary>
        Zeitraum PeriodWithOffsets { get; }
        int CastOrderIndex { get; }
        bool IsCover { get; }
        bool IsCanceled { get; }
        int? StartMaskTimeMinutes { get; }
        ts_CastPrint PrintInternalEffective { get; }
    }
}
