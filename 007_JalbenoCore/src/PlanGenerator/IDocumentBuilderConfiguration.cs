using Jalbeno.Core.Plan;

namespace Jalbeno.Core.PlanGenerator
{
    /// <summary>
    /// Provides configuration settings on an assembly/module-level
    /// </summary>
    public interface IDocumentBuilderConfiguration<T>
    {
        /// <summary>
        /// Returns the document builder for plans of type T.
        /// </summary>
        IDocumentBuilder<T> GetBuilder();
    }
}
