using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>Filter settings by stages: the names saved with the plan and the stages chosen.</summary>
    public interface IStageFilter
    {
        List<string> SavedStageName { get; }
        IEnumerable<ts_DataLocation> Stages { get; set; }
        string StageCaption { get; set; }
    }
}
