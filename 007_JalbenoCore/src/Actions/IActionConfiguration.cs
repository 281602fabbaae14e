using System.Collections.Generic;

namespace Jalbeno.Core.Actions
{
    /// <summary>
    /// Represents an action configuration.
    /// Actions are uniqely identified by their id.
    /// </summary>
    public interface IActionConfiguration
    {
        /// <summary>
        /// Gets the id of this action configuration.
        /// Actions are uniqely identified by their id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Resolved label text for LabelId; ToolTip below plays the same role for ToolTipId.
        /// </summary>
        string Label { get; }
        
        /// <summary>
        /// Gets the id of the action's label. 
        /// </summary>
        /// <remarks>
        /// Ids are case sensitive and should be uniqely overall.
        /// It is suggested that resource ids follow the thumb rule SecureObjectId.Sub_SecureObjectId.Action.ResourceType.
        /// Example: Jalbeno.SimplSesam.Projects.New.Label
        /// </remarks>
        string LabelId { get; }

        /// <summary>
        /// Gets the id of the action's command.
        /// </summary>
        string CommandId { get; }

        /// <summary>
        /// Gets the id of the parent action.
        /// </summary>
        string ParentId { get; }

        /// <summary>
        /// Gets the id of the action's tooltip. 
        /// </summary>
        /// <remarks>
        /// Ids are case sensitive and should be uniqely overall.
        /// It is suggested that resource ids follow the thumb rule SecureObjectId.Sub_SecureObjectId.Action.ResourceType.
        /// Example: Jalbeno.SimplSesam.Projects.New.Label
        /// </remarks>
        string ToolTipId { get; }

        string ToolTip { get; }

        /// <summary>
        /// Gets the order index of this item in its parent collection.
        /// </summary>
        /// <remarks>
        /// This value is used when the items are built. 
        /// So the order can chang when new Actions get added by plugins.
        /// Use 0 or -1 to add items after all those with an explizit index higher than 0.
        /// Items with the same index are sorted by label in the right to left ordinal alphabetical order.
        /// </remarks>
        int OrderIndex { get; }

        /// <summary>
        /// Gets the name of the resource with the icon.
        /// </summary>
        /// <remarks>
        /// Suggestion: Jalbeno.SimplSesam.Projects.New.Icon
        /// </remarks>
        string IconId { get; }
        /// <summary>
        /// Rendering style; a Separator carries no command to run.
        /// </summary>
        ActionStyle Style { get; }

        /// <summary>
        /// Gets the contexts this action should be available for.
        /// </summary>
        /// <remarks>Ignored if the parent is defined.</remarks>
        string Context { get; }

        /// <summary>
        /// Passed on to the command named by CommandId when the action runs.
        /// </summary>
        Dictionary<string, string> CommandParameters { get; }
    }
}
