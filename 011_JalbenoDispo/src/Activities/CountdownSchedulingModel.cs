/*
 * Wraps one ts_DataActivity as a row for countdown scheduling. It copies the activity's start,
 * end, title, activity-type short name and stage name, and builds an Information text. Information
 * is recomputed only when CountDownType is assigned, and its wording depends on that type's
 * ContDownAction and on how many countdowns the activity already has. The IDataClass members do no
 * persistence: Save and Delete return true, IsNew and IsDirty are false and RejectChanges does
 * nothing.
 */
using System;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Activities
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
            // CountDownType is still null here, so CalculateInformation returns empty text before
            // it reads Activity, which is only assigned on the next line.
            Information = CalculateInformation();
            Activity = activity;
        }

        public ts_DataActivity Activity { get; private set; }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Title { get; set; }

        public string ActivityType { get; set; }
        public string Stage { get; set; }

        /// <summary>
        /// Setting a type rebuilds Information, and assigning null makes it empty again.
        /// </summary>
        public CountdownSchedulingTypeModel CountDownType
        {
            get { return m_countDownType; }
            set
            {
                m_countDownType = value;
                Information = CalculateInformation();
            }
        }

        private string CalculateInformation()
        {
            if (CountDownType == null)
            {
                return string.Empty;
            }
            // Example for CreateCountDownsAndTasks with 3 existing countdowns: the deleted-count
            // text for 3, a space, then the plan-on text with the countdown type's name; with 0
            // countdowns only the plan-on part is returned.
            switch (CountDownType.ContDownAction)
            {
                case CountdownSchedulingTypeModel.ContDownActions.DeleteCountDownsAndTasks:
                    return string.Format(Resources.CountdownSchedulingModel_CalculateInformation_NumberOfDeletedCountdowns, Activity.Countdowns.Count);
                case CountdownSchedulingTypeModel.ContDownActions.CreateTasks:
                    return CountDownType.DisplayValue;
                case CountdownSchedulingTypeModel.ContDownActions.CreateCountDownsAndTasks:
                    {
                        if (CountDownType.CountDownType != null)
                        {
                            string result = string.Empty;
                            if (Activity.Countdowns.Count > 0)
                            {
                                result += string.Format(Resources.CountdownSchedulingModel_CalculateInformation_NumberOfDeletedCountdowns, Activity.Countdowns.Count);
                                result += " ";
                            }
                            return result + string.Format(Resources.CountdownSchedulingModel_CalculateInformation_PlanOnCountdown, CountDownType.CountDownType.Name);
                        }
                    }
                    // Reached when CreateCountDownsAndTasks has no countdown type, which gives
                    // empty text, as any unlisted action does.
                    break;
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

        public bool IsNew { get { return false; } }
        public bool IsDirty { get { return false; } }

        public bool Delete()
        {
            return true;
        }

        public void RejectChanges()
        {
        }
    }
}
