/*
 * Wraps a ts_DataActivity as a row for countdown scheduling, copying its start, end, title,
 * activity type short name and stage name into settable properties. Information is a read-only
 * summary text, rebuilt whenever CountDownType is assigned, from the chosen action and the
 * activity's current countdown count. The IDataClass members store nothing: Save reports success
 * with an empty message, IsNew and IsDirty are false, and Delete returns true.
 */
using System;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Activities;
using Jalbeno.Dispo.Properties;

namespace Jalbeno.Dispo
{
    public class CountdownSchedulingModel : IDataClass
    {
        private CountdownSchedulingTypeModel m_countDownType;

        public CountdownSchedulingModel(ts_DataActivity activity)
        {
            Start = activity.Start;
            End = activity.End;
            Title = activity.Title;
            ActivityType = activity.ActivityType.ShortName;
            Stage = activity.Stage.Name;
            // CountDownType is still null here, so the switch matches no case and Information
            // starts as an empty string. Because of that, assigning Activity afterwards does not
            // affect this call.
            Information = CalculateInformation();
            Activity = activity;
        }

        public ts_DataActivity Activity { get; private set; }
        
        public DateTime Start { get; set; }

        public DateTime End { get; set; }
        
        public string Title { get; set; }

        
        public string ActivityType { get; set; }

        public string Stage { get; set; }

        public CountdownSchedulingTypeModel CountDownType
        {
            get => m_countDownType;
            // Information is refreshed only here. Later changes to the activity's countdowns or to
            // the copied properties leave it as it was.
            set
            {
                m_countDownType = value;
                Information = CalculateInformation();
            }
        }

        /// <summary>
        /// Builds the summary from the selected action and reads Activity.Countdowns.Count for the
        /// counts. A null CountDownType, an unlisted action, or CreateCountDownsAndTasks without a
        /// target CountDownType all fall through to an empty string.
        /// </summary>
        private string CalculateInformation()
        {
            switch (CountDownType?.ContDownAction)
            {
                case CountdownSchedulingTypeModel.ContDownActions.DeleteCountDownsAndTasks:
                    return string.Format(Resources.CountdownSchedulingModel_CalculateInformation_NumberOfDeletedCountdowns, Activity.Countdowns.Count);
                case CountdownSchedulingTypeModel.ContDownActions.CreateTasks:
                    return CountDownType.DisplayValue;
                // The deleted-countdowns notice is added only when countdowns exist. For example,
                // 3 existing countdowns give the deleted text for 3, a space, then the plan text
                // with the target's Name; 0 countdowns give just the plan text.
                case CountdownSchedulingTypeModel.ContDownActions.CreateCountDownsAndTasks when CountDownType.CountDownType != null:
                {
                    var text = string.Empty;
                    if (Activity.Countdowns.Count > 0)
                    {
                        text += string.Format(Resources.CountdownSchedulingModel_CalculateInformation_NumberOfDeletedCountdowns, Activity.Countdowns.Count);
                        text += " ";
                    }
                    return text + string.Format(Resources.CountdownSchedulingModel_CalculateInformation_PlanOnCountdown, CountDownType.CountDownType.Name);
                }
                case CountdownSchedulingTypeModel.ContDownActions.Nothing:
                    return string.Format(Resources.CountdownSchedulingModel_CalculateInformation_NoChanges, Activity.Countdowns.Count);
            }
            return string.Empty;
        }

        public string Information { get; private set; }

        public bool Save(out string message)
        {
            message = string.Empty;
            return true;
        }

        public bool IsNew => false;

        public bool IsDirty => false;

        public bool Delete() => true;

        public void RejectChanges()
        {}
    }
}
