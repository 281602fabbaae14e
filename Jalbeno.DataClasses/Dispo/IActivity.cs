namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>What conditions and plans read of an activity (a scheduled activity or a row built from one).</summary>
    public interface IActivity
    {
        int ActivityId { get; }
        int ProductionId { get; }
        ts_DataProduction Production { get; }
        ts_DataActivityType ActivityType { get; }
        ts_DataActivityStatus ActivityStatus { get; }
        ts_DataLocation Stage { get; }
        /// <summary>The colours of the activity's subscription (empty parts where none is set).</summary>
        Jalbeno.Framework.BackAndForeColor SubscriptionColors { get; }
    }
}
