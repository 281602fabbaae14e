using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Enums;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A field of a plan column, in its body (Layout) or its footer: the converter path printed, its format and
    /// converter settings, font, conditions (serialized) and layout settings.
    /// </summary>
    public class ts_DataPlanColumnContent
    {
        /// <summary>Where and how the field is laid out.</summary>
        public class ContentLayoutSettings
        {
            public bool IsFooter { get; set; }
            public HAlign HorizontalAlignment { get; set; }
        }

        public ts_DataPlanColumnContent() { }

        public ts_DataPlanColumnContent(ts_DataPlanColumn column, string contentPath)
        {
            Column = column;
            ContentPath = contentPath;
        }

        /// <summary>The column the field belongs to.</summary>
        public ts_DataPlanColumn Column { get; set; }
        public int Sort { get; set; }
        public string ContentPath { get; set; }
        /// <summary>The text around the field, e.g. "[Value] h".</summary>
        public string ContentFormat { get; set; }
        /// <summary>The converter settings of the field (serialized).</summary>
        public string ConverterSettings { get; set; }
        public FontInfo FontInfo { get; set; }
        /// <summary>The conditions of the field (serialized).</summary>
        public string Condition { get; set; }
        /// <summary>The conditions read from Condition for one generation run; null when not read.</summary>
        public ICollection<ICondition> ConditionObjects { get; set; }
        public bool CharsNotContentAddicted { get; set; }
        public bool ContainsHtml { get; set; }
        public ContentLayoutSettings Settings { get; set; } = new ContentLayoutSettings();

        public HAlign HorizontalAlignment
        {
            get => Settings.HorizontalAlignment;
            set => Settings.HorizontalAlignment = value;
        }

        public override string ToString() => ContentPath;
    }
}
