using System;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>When and by whom a person's data (with its addresses, contact entries, details, ...) was changed last.</summary>
    public sealed class LastModifiedInfo
    {
        public LastModifiedInfo(DateTime lastModifiedOn, string lastModifiedBy)
        {
            LastModifiedOn = lastModifiedOn;
            LastModifiedBy = lastModifiedBy;
        }

        public DateTime LastModifiedOn { get; }
        public string LastModifiedBy { get; }
    }
}
