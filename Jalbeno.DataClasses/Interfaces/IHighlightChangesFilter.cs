using System;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>Changes made since a moment are highlighted: the moment saved with the plan and the one chosen.</summary>
    public interface IHighlightChangesFilter
    {
        DateTime SavedChangesSince { get; }
        DateTime? ChangesSince { get; set; }
    }
}
