using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A timed part of an activity (a casted scene, or a section of the production's time flow) and what it holds.</summary>
    public interface IActivityContentDescriptor
    {
        DateTime Start { get; }
        DateTime End { get; }
        /// <summary>Minutes from the activity's start.</summary>
        int StartOffsetMinutes { get; }
        /// <summary>Minutes from the activity's start; null for an open end.</summary>
        int? EndOffsetMinutes { get; }
        string InstructionNotes { get; }
        ActivitySectionContent Content { get; }
        /// <summary>Whether the part comes in addition to the activity's program.</summary>
        bool InAddition { get; }
        /// <summary>Which basic cast the part is scheduled with; null when none is chosen.</summary>
        BasicCastSelection? ScheduledBasicCastFlag { get; }
    }
}
