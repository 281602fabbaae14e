using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
    /// <summary>
    /// Implementers must accept a null configuration.
    /// </summary>
    public interface IConfigurable<T>
    {
        /// <summary>
        /// Method to configure an instance of the type implementing this interface.
        /// </summary>
        void Configure([CanBeNull] T configuration);
    }
}
