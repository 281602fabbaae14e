using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
    /// <summary>
    /// Defines the configuration of a single command.
    /// Commands are unique identified by their Id.
    /// </summary>
    public interface ICommandConfiguration
    {
        /// <summary>
        /// Gets the unique identifier of this Command.
        /// Commands are uniquely identified by their Id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets a key-value dictionary of parameters for the command.
        /// </summary>
        IDictionary<string, string> Parameters { get; }

        /// <summary>
        /// The MU feature with which the use of this command is permitted.
        /// </summary>
        [CanBeNull]
        string FeatureId { get; set; }

        /// <summary>
        /// Type instantiated by the command service for this configuration.
        /// </summary>
        string ImplementingTypeName { get; }

        /// <summary>
        /// Only commands with SupportsAutoStart are run by ExecuteAutoStartCommands, ordered by
        /// AutoStartOrderIndex and postponed by AutoStartDelay.
        /// </summary>
        bool SupportsAutoStart { get; }
        /// <summary>
        /// Optional controller type whose IsAutoStartActivated decides whether the auto start
        /// happens.
        /// </summary>
        string AutoStartControllerTypeName { get; }
        int AutoStartOrderIndex { get; }
        int AutoStartDelay { get; }
    }
}
