using System;

namespace Jalbeno.Framework.Reporting
{
    /// <summary>Names how a report column is shown in a table, e.g. "text".</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TableColumnAttribute : Attribute
    {
        public TableColumnAttribute(string renderAs)
        {
            RenderAs = renderAs;
        }

        public string RenderAs { get; }
    }
}
