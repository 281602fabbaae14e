/*
 * Person control shown as a tab, with a localized non-null caption, an optional image, a sort key
 * and a read-permission flag.
 */
using System.Drawing;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.DataClasses
{
    public interface IPersonTabControl : IPersonControl
    {
        [LocalizationRequired, NotNull]
        string Caption { get; }

        [CanBeNull]
        Image Image { get; }

        int Sort { get; }

        bool HasReadPermission { get; }
    }
}
