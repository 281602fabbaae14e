using System;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The table a ts_Data class is stored in and its key column. Several names may be given: the first that
    /// exists in the database is used (names compare without regard to case).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ts_TableAttribute : Attribute
    {
        public ts_TableAttribute(string keyColumn, params string[] tableNames)
        {
            KeyColumn = keyColumn;
            TableNames = tableNames;
        }

        public string KeyColumn { get; }
        public string[] TableNames { get; }
    }
}
