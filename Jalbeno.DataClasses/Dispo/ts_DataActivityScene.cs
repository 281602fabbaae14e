using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A casted scene of an activity: a timed section (minutes from the activity's start) holding entries of the production's
    /// time flow, played with a chosen basic cast (table ActivityScenes).
    /// </summary>
    [ts_Table("ActivityScenesId", "ActivityScenes", "ActivityScene")]
    public class ts_DataActivityScene : ts_DataBase, IActivityContentDescriptor
    {
        private ActivitySectionContent m_content;

        public int ActivityScenesId => Get<int>("ActivityScenesId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int StartOffsetMinutes { get => Get<short>("StartOffset"); set => Set("StartOffset", (short)value); }
        public int? EndOffsetMinutes { get => Get<short?>("EndOffset"); set => Set("EndOffset", value.HasValue ? (short?)value.Value : null); }
        public bool InAddition { get => Get<bool>("InAddition"); set => Set("InAddition", value); }
        public string InstructionNotes { get => Get<string>("InstructionNotes"); set => Set("InstructionNotes", value); }
        public BasicCastSelection? ScheduledBasicCastFlag { get => Get<BasicCastSelection?>("ScheduledBasicCastFlag"); set => Set("ScheduledBasicCastFlag", value); }
        public PrintStart StartFormatOption { get => Get<PrintStart>("StartFormatOption"); set => Set("StartFormatOption", value); }
        public PrintEnd EndFormatOption { get => Get<PrintEnd>("EndFormatOption"); set => Set("EndFormatOption", value); }

        /// <summary>The time-flow entries the section holds (ActivityScenes.PartContent).</summary>
        public ActivitySectionContent Content
        {
            get => m_content ??= ActivitySectionContent.Parse(Get<string>("PartContent"));
            set { m_content = value; Set("PartContent", value?.ToPartContent()); }
        }

        /// <summary>The content as stored: the time-flow entry keys separated by ';'.</summary>
        public string PartContent
        {
            get => Get<string>("PartContent");
            set { m_content = null; Set("PartContent", value); }
        }

        private ts_DataActivity m_activity;
        public ts_DataActivity Activity
        {
            get => m_activity != null && m_activity.ActivityId == ActivityId ? m_activity
                : m_activity = ts_evt.DataCache.GetLoadedRow<ts_DataActivity_C, ts_DataActivity>(Connection, ActivityId);
            set { m_activity = value; ActivityId = value?.ActivityId ?? 0; }
        }
        /// <summary>The start; setting it sets the offset from the activity's start.</summary>
        public DateTime Start
        {
            get => (Activity?.Start ?? DateTime.MinValue).AddMinutes(StartOffsetMinutes);
            set { if (Activity != null) StartOffsetMinutes = (int)(value - Activity.Start).TotalMinutes; }
        }
        /// <summary>The end: the end offset from the activity's start, else the activity's end; setting it sets the offset.</summary>
        public DateTime End
        {
            get => Activity is { } a ? EndOffsetMinutes is int end ? a.Start.AddMinutes(end) : a.End : DateTime.MinValue;
            set { if (Activity != null) EndOffsetMinutes = (int)(value - Activity.Start).TotalMinutes; }
        }
        public PrintStart PrintStart { get => StartFormatOption; set => StartFormatOption = value; }
        public PrintEnd PrintEnd { get => EndFormatOption; set => EndFormatOption = value; }
        public Zeitraum Period => new Zeitraum(Start, End);

        /// <summary>The basic casts the scene is scheduled with: the one the flag names; none when no single cast is chosen.</summary>
        public System.Collections.Generic.IEnumerable<BasicCastPosition> GetBasicCastPosition()
        {
            if (ScheduledBasicCastFlag is BasicCastSelection flag && System.Enum.IsDefined(typeof(BasicCastPosition), (int)flag))
                yield return (BasicCastPosition)(int)flag;
        }

        public override string ToString() => Content.ToString();
    }
}
