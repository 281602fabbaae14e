/*
 * Registers command configurations, looks up commands by id and runs the auto-start commands.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
    /// <summary>
    /// Provides access to instances of commands.
    /// </summary>
    public interface ICommandService
    {
        /// <summary>
        /// Can return null, so callers must check the result before they execute it.
        /// </summary>
        [CanBeNull]
        ICommand GetCommand(string id);
        bool RegisterCommand(ICommandConfiguration configuration);
        IEnumerable<ICommandConfiguration> RegisteredConfigurations { get; }

        void ExecuteAutoStartCommands();
    }
}
