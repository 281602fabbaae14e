/*
 * Describes a page shown for an activity. It carries its control, identifier, sort order,
 * captions, optional image, shortcut key, and whether it can be an activity context-menu shortcut
 * entry. IsVisible decides per activity.
 */
using System.Drawing;
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
    public interface IActivityPage
    {
        Control ActivityControl { get; }

        [CanBeNull]
        [LocalizationRequired(true)]
        string CaptionGoTo { get; }

        /// <summary>
        /// Id is NotNull and not localized, while Caption is localized. CaptionGoTo may be null.
        /// </summary>
        [NotNull]
        [LocalizationRequired(false)]
        string Id { get; }

        int Sort { get; }

        [NotNull]
        [LocalizationRequired(true)]
        string Caption { get; }

        bool CanBeActivityContextMenuShortcutEntry { get; }

        Keys ShortCut { get; }

        [CanBeNull]
        Image Image { get; }

        bool IsVisible(ts_DataActivity activity);
    }
}
