using System;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Core.Modularity;

/// <summary>
/// Module load error notification
/// </summary>
public class ModuleLoadError
{
    /// <summary>
    /// Module info
    /// </summary>
    public IModuleInfo ModuleInfo { get; set; }

    /// <summary>
    /// Assembly name
    /// </summary>
    public string AssemblyName { get; set; }
        
    /// <summary>
    /// Exception
    /// </summary>
    public Exception Exception { get; set; }
}

/// <summary>
/// Event which notifies any subscriber that a imported module could not be loaded
/// </summary>
public class ModuleLoadErrorEvent : CompositeEvent<ModuleLoadError>
{
}
