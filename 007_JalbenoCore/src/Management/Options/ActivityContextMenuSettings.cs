using System.Linq;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    ///     Configuration of the context menu on activities
    /// </summary>
    [SettingsInfo(settingsViewType: "SettingsView", viewName: "ActivityContextMenuSettingsControl")]
    public class ActivityContextMenuSettings
    {
        /// <summary>
        ///     A list of menu items that are currently selected by the user
        /// </summary>
        [CanBeNull]
        public string[] SelectedMenuItems { get; set; }

        /// <summary>
        ///     Answers the question if an command with the specified name was selected by the user
        /// </summary>
        /// <param name="name">Not null. Name of the command</param>
        /// <returns>True, if the command was selected by the user</returns>
        public bool IsSelected(string name)
        {
            // No selection means nothing is selected, so a null list returns false.
            if (SelectedMenuItems is null) return false;

            // Names match without regard to case, so "Copy" matches "copy".
            return SelectedMenuItems.Any(i => i.EqualsIC(name));
        }
    }
}
