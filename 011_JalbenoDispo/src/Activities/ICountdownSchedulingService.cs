/*
 * Declares a service that builds CountdownSchedulingModel items from activities and type models
 * from countdown types and owner groups, and that takes a model list with a saveMode flag in
 * ScheduleCountdowns; two StatusChangedEventHandler events are exposed for subscribers.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso.PersBedarf;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Activities
{
    public interface ICountdownSchedulingService
    {
        event StatusChangedEventHandler ScheduleCountdownsStatusChanged;
        event StatusChangedEventHandler ScheduleCountdownsFinished;
        IEnumerable<CountdownSchedulingModel> GetSchedulingModels(IEnumerable<ts_DataActivity> activities);
        void ScheduleCountdowns(IList<CountdownSchedulingModel> models, bool saveMode);

        IEnumerable<CountdownSchedulingTypeModel> GetTypeModels(IEnumerable<ts_DataCountDownType> countDownTypes, IEnumerable<ts_DataOwnerGroup> taskOwnerGroup);
    }
}
