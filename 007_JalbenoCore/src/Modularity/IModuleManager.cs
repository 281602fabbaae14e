/*
 * Reports modules: the known ones, the ones that failed along with their exceptions, and
 * non-startup modules, each mapped to a string.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Core.Modularity
{
    public interface IModuleManager
    {
        IEnumerable<IModuleInfo> KnownModules { get; }

        IDictionary<string, Exception> FailedModules { get; }

        IDictionary<string, string> NonStartupModules { get; }
    }
}
