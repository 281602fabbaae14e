using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
    /// <summary>
    /// Describes a view to open, with its permissions, parameters and helper types.
    /// </summary>
    public interface IViewConfiguration
    {
        /// <summary>
        /// Gets the unique identifier of the view that shall be used when showing the view.
        /// The backend implementation will decide how to handle identifiers.
        /// </summary>
        [LocalizationRequired(false)]
        string Id { get; }

        /// <summary>
        /// Gets a descriptive text used in dialogs shown to the user.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// When true, only one instance of this view is opened at a time.
        /// </summary>
        bool SingleInstance { get; }

        /// <summary>
        /// Gets the list of required permissions that must apply to allow this view configuration to be used.
        /// </summary>
        string RequiredPermissions { get; }

        /// <summary>
        /// Gets the name of the type that implements this view configuration when executed.
        /// </summary>
        string ImplementingType { get; }

        /// <summary>
        /// Gets a name/value dictionary that can be used to configure the view.
        /// Commands use this dictionary to store specific parameters.
        /// </summary>
        IDictionary<string, object> PropertyBag { get; }

        /// <summary>
        /// Optional type names used to create the view name and the security policy of the view.
        /// </summary>
        string ViewNameGeneratorType { get; }
        string ViewSecurityPolicyType { get; }

        /// <summary>
        /// Creates a copy of this view configuration.
        /// </summary>
        IViewConfiguration Copy();
    }
}
