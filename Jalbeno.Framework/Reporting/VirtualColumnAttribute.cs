using System;

namespace Jalbeno.Framework.Reporting
{
    /// <summary>
    /// Marks a property as a report column: its name(s), data category, the type of the id it
    /// carries and an optional hint for navigating to the record behind it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class VirtualColumnAttribute : Attribute
    {
        public VirtualColumnAttribute(string name, DataCategory category, ColumnIdType idType = ColumnIdType.None, string navigationHint = null)
            : this(new[] { name }, category, idType, navigationHint)
        {
        }

        public VirtualColumnAttribute(string[] names, DataCategory category, ColumnIdType idType = ColumnIdType.None, string navigationHint = null)
        {
            Names = names;
            Category = category;
            IdType = idType;
            NavigationHint = navigationHint;
        }

        public string[] Names { get; }

        public DataCategory Category { get; }

        public ColumnIdType IdType { get; }

        public string NavigationHint { get; }
    }
}
