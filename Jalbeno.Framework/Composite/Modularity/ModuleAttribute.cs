using System;

namespace Jalbeno.Framework.Composite.Modularity
{
    /// <summary>Names a module class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }

        /// <summary>Whether the module is loaded on demand instead of at start.</summary>
        public bool OnDemand { get; set; }
    }
}
