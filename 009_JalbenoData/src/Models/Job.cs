/*
 * Describes a configured background job and checks that its stored type string names one of the
 * known job kinds. JobTypes holds those strings and converts them to and from
 * AutomaticBackgroundJobType. IsValid relies on IsValidJobType, which tests membership in
 * AllJobTypes.
 */
using System.Collections.Generic;

namespace Jalbeno.Data.Models
{
    public partial class Job
    {
        /// <summary>
        /// Returns false for a null or empty Name or JobTypeId, or for a JobTypeId outside
        /// AllJobTypes. The empty check comes first, so IsValidJobType only sees non-empty strings.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrEmpty(Name))
                return false;
            if (string.IsNullOrEmpty(JobTypeId))
                return false;
            if (!JobTypes.IsValidJobType(JobTypeId))
                return false;
            return true;
        }

        public int JobId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string JobTypeId { get; set; }
        public bool IsActive { get; set; }
        public string JobSettings { get; set; }
        public string TriggerSettings { get; set; }

        public DateTime? LastSuccessfulExecution { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }

        /// <summary>
        /// The constants, the two switches and AllJobTypes list the same four kinds. A new kind has
        /// to be added in all four places, or IsValid and the conversions will disagree.
        /// </summary>
        public static class JobTypes
        {
            public const string ExchangeSynchronisation = "jalbeno.agentjobs.exchangesynchronisation";
            public const string LogCleanup = "jalbeno.agentjobs.logcleanup";
            public const string ScheduleDataImport = "jalbeno.agentjobs.scheduledataimport";
            public const string ScheduleExport = "jalbeno.agentjobs.scheduleexport";

            /// <summary>
            /// Matches by exact, case-sensitive string comparison. A differently cased value, an
            /// unknown string or null falls to default and throws ArgumentException.
            /// </summary>
            public static AutomaticBackgroundJobType FromRaw(string v)
            {
                switch (v)
                {
                    case ExchangeSynchronisation: return AutomaticBackgroundJobType.ExchangeJob;
                    case LogCleanup: return AutomaticBackgroundJobType.LogCleanupJob;
                    case ScheduleDataImport: return AutomaticBackgroundJobType.ScheduleDataImport;
                    case ScheduleExport: return AutomaticBackgroundJobType.ScheduleExport;
                    default: throw new ArgumentException("Invalid job type");
                }
            }

            /// <summary>
            /// Throws ArgumentException for any enum value without a case, such as a value cast
            /// from an unlisted integer.
            /// </summary>
            public static string ToRaw(AutomaticBackgroundJobType v)
            {
                switch (v)
                {
                    case AutomaticBackgroundJobType.ExchangeJob: return ExchangeSynchronisation;
                    case AutomaticBackgroundJobType.LogCleanupJob: return LogCleanup;
                    case AutomaticBackgroundJobType.ScheduleDataImport: return ScheduleDataImport;
                    case AutomaticBackgroundJobType.ScheduleExport: return ScheduleExport;
                    default: throw new ArgumentException("Invalid job type");
                }
            }

            public static IEnumerable<string> AllJobTypes()
            {
                yield return ExchangeSynchronisation;
                yield return LogCleanup; 
                yield return ScheduleDataImport;
                yield return ScheduleExport;
            }

            /// <summary>
            /// Ordinal match against the four strings; null yields false.
            /// </summary>
            public static bool IsValidJobType(string value) => AllJobTypes().Contains(value);
        }
    }
}
