using System.Collections.Generic;

namespace Jalbeno.Core.Commands;

/// <summary>
/// Provides an interface to configure a dialog polymorphically.
/// </summary>
public interface IDialogConfiguration
{
    /// <summary>
    /// Gets a name/value dictionary that can be used to configure the dialog.
    /// Commands use this dictionary to store specific parameters.
    /// </summary>
    IDictionary<string, object> PropertyBag { get; }
}
