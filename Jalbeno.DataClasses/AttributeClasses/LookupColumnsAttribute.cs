using System;

namespace Jalbeno.DataClasses.AttributeClasses
{
    /// <summary>The properties a lookup list of the class shows, in their order.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LookupColumnsAttribute : Attribute
    {
        public LookupColumnsAttribute(params string[] columns) { Columns = columns; }

        public string[] Columns { get; }
    }
}
