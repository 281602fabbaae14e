using System;

namespace Jalbeno.DataClasses.AttributeClasses
{
    /// <summary>
    /// Describes a master-data type (put on its loader class): its display name is the resource
    /// <see cref="DisplayNameResourceName"/> of <see cref="ResourceType"/> ("singular|plural"), shown in the module
    /// <see cref="ShowInModule"/> (None: everywhere).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MasterDataTypeInfoAttribute : Attribute
    {
        public Type ResourceType { get; set; }
        public string DisplayNameResourceName { get; set; }
        public ts_Module ShowInModule { get; set; }
    }
}
