using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>A task of an activity for a work-area group: how many persons it needs and the mark of a special task.</summary>
    public interface ITaskInformation
    {
        /// <summary>The work-area group (role type) the task is for; null when it has none.</summary>
        ts_DataRoleType RoleType { get; }
        int PersonCount { get; }
        /// <summary>The mark appended to the person count, e.g. "*" for a special task; empty when none.</summary>
        string SpecialName { get; }
    }
}
