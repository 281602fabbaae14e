using System.Collections.Generic;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Conditions;

namespace Jalbeno.Core.PlanGenerator
{
    /// <summary>
    /// A plan field as it is printed: taken from a column's layout entry, with its conditions
    /// already read and the font chosen for it.
    /// </summary>
    public class PlanContent : IPlanContent
    {
        public string ContentPath { get; set; }
        public string ContentFormat { get; set; }
        public string ContentSettings { get; set; }
        public bool ContainsHtml { get; set; }
        public bool CharsNotContentAddicted { get; set; }
        public FontInfo FontInfo { get; set; }
        public double Indention { get; set; }
        public IEnumerable<ICondition> Conditions { get; set; }
        public ts_DataPlanColumnContent.ContentLayoutSettings LayoutSettings { get; set; }
    }
}
