namespace Jalbeno.Dispo
{
    using System.Collections.Generic;

    using Framework;
    using Activities;
    using DataClasses;
    using DataClasses.Dispo;
    using DataClasses.Security;

    /// <summary>
    /// Service for setting countdowns.
    /// </summary>
    public interface ICountdownSchedulingService
    {
        /// <summary>
        /// This events can be used to identify the current status of schedule countdowns.
        /// </summary>
        event StatusChangedEventHandler ScheduleCountdownsStatusChanged;

        /// <summary>
        /// This events is raised at the end of <see cref="ScheduleCountdowns"/>.
        /// </summary>
        event StatusChangedEventHandler ScheduleCountdownsFinished;

        /// <summary>
        /// Get a collection of countdown scheduling models for the specified activities.
        /// </summary>
        /// <param name="activities">The activities</param>
        /// <returns>A collection of countdown scheduling models for the specified activities</returns>
        IEnumerable<CountdownSchedulingModel> GetSchedulingModels(IEnumerable<ts_DataActivity> activities);

        /// <summary>
        /// Schedule countdowns for the specified countdown models.
        /// </summary>
        /// <param name="models">The countdown models</param>
        /// <param name="saveMode">Whether or not to save the scheduled data to the database</param>
        void ScheduleCountdowns(IList<CountdownSchedulingModel> models, bool saveMode);

        /// <summary>
        /// Get a collection with countdown scheduling type models for the selected countdown and task owner groups.
        /// </summary>
        /// <param name="countDownTypes">The countdown types</param>
        /// <param name="taskOwnerGroup">The task owner groups</param>
        IEnumerable<CountdownSchedulingTypeModel> GetTypeModels(IEnumerable<ts_DataCountDownType> countDownTypes, IEnumerable<ts_DataOwnerGroup> taskOwnerGroup);
    }
}
