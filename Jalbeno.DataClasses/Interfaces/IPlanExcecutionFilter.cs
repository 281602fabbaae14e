using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>Filter settings of a plan being run: the plan and the period it is run for.</summary>
    public interface IPlanExcecutionFilter
    {
        ts_DataActivityBasedPlanBase Plan { get; set; }
        Zeitraum Period { get; set; }
    }
}
