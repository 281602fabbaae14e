using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Conditions;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A field printed in a plan cell: its path, format, converter settings, font, conditions and layout.</summary>
    public interface IPlanContent
    {
        string ContentPath { get; }
        string ContentFormat { get; }
        /// <summary>The converter settings of the field (serialized).</summary>
        string ContentSettings { get; }
        bool ContainsHtml { get; }
        /// <summary>Whether the text around the field prints even when the field is empty.</summary>
        bool CharsNotContentAddicted { get; }
        FontInfo FontInfo { get; }
        double Indention { get; }
        IEnumerable<ICondition> Conditions { get; }
        ts_DataPlanColumnContent.ContentLayoutSettings LayoutSettings { get; }
    }
}
