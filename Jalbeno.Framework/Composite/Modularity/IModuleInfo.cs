namespace Jalbeno.Framework.Composite.Modularity
{
    /// <summary>What is known about a module before it is loaded.</summary>
    public interface IModuleInfo
    {
        string ModuleName { get; }

        /// <summary>The assembly-qualified name of the module class.</summary>
        string ModuleType { get; }
    }
}
