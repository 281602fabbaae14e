/*
 * Describes one scene inside an activity, derived from a production time-flow entry and placed by
 * a minute offset from the activity's start. For example, an activity starting at 19:00 with an
 * offset of 30 and a duration of 45 yields a Start of 19:30, an End of 20:15 and an
 * EndOffsetMinutes of 75.
 */
using System;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter
{
    internal class VirtualScene : IActivityContentDescriptor
    {
        private readonly ts_DataProductionTimeFlow m_flow;

        public VirtualScene(ts_DataProductionTimeFlow flow, ts_DataActivity tsDataActivity, int startOffsetMinutes)
        {
            Activity = tsDataActivity;
            m_flow = flow;
            StartOffsetMinutes = startOffsetMinutes;
        }

        public ts_DataActivity Activity { get; }
        public DateTime Start => Activity.Start.AddMinutes(StartOffsetMinutes);

        public DateTime End => Start.AddMinutes(m_flow.Duration);
        public int  StartOffsetMinutes { get; }
        public int? EndOffsetMinutes => StartOffsetMinutes + m_flow.Duration;
        public string  InstructionNotes { get; }
        /// <summary>
        /// A new ActivitySectionContent is built on every access.
        /// </summary>
        public ActivitySectionContent Content => new ActivitySectionContent(m_flow, Activity);
        public bool InAddition => false;
        public BasicCastSelection? ScheduledBasicCastFlag => null;
    }
}
