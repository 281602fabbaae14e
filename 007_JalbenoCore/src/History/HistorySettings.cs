/*
 * Global history configuration: a master switch, per-event flags for asking for a change comment
 * on rehearsals and performances, and two date limits. HistoryService loads it once and seeds
 * defaults when it is absent.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.History
{
    [XmlRoot]
    [SettingsInfo("HistorySettings", "Main")]
    public class HistorySettings
    {
        public bool IsHistoryActive { get; set; }

        public bool AskForCommentOnRehearsalActivityStateChange { get; set; }

        public bool AskForCommentOnRehearsalActivityTypeChange { get; set; }

        public bool AskForCommentOnRehearsalStageChange { get; set; }

        public bool AskForCommentOnRehearsalStartChange { get; set; }

        public bool AskForCommentOnRehearsalCreation { get; set; }

        public bool AskForCommentOnRehearsalCancelOrRemoval { get; set; }

        public bool AskForCommentOnRehearsalCastChangeOrRemoval { get; set; }


        public bool AskForCommentOnPerformanceActivityStateChange { get; set; }

        public bool AskForCommentOnPerformanceActivityTypeChange { get; set; }

        public bool AskForCommentOnPerformanceStageChange { get; set; }

        public bool AskForCommentOnPerformanceStartChange { get; set; }

        public bool AskForCommentOnPerformanceCreation { get; set; }

        public bool AskForCommentOnPerformanceCancelOrRemoval { get; set; }

        public bool AskForCommentOnPerformanceCastChangeOrRemoval { get; set; }

        /// <summary>
        /// HistoryService uses this as a day offset from today, or passes values above 20000000 to
        /// ConvertIntToDate. History is skipped for dates after the result.
        /// </summary>
        public int SaveHistoryOfActivitiesUpTo { get; set; }

        /// <summary>
        /// Same interpretation as SaveHistoryOfActivitiesUpTo. It limits cast logging and cast note
        /// prompts.
        /// </summary>
        public int SaveHistoryOfCastUpTo { get; set; }
    }
}
