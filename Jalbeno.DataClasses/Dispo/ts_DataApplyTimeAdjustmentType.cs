namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>How a changed start or end time of an activity moves its other end.</summary>
    public enum ts_DataApplyTimeAdjustmentType
    {
        /// <summary>Only the given time changes (the duration changes).</summary>
        None = 0,
        /// <summary>The other end moves along so that the duration stays.</summary>
        End = 1
    }
}
