using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Events
{
    /// <summary>
    /// Content for an info bar. When HandlesLinkClicks is true, link clicks are passed to
    /// OnLinkClicked. Id is not localized and may be null.
    /// </summary>
    public interface IInfoBarData
    {
        [LocalizationRequired]
        string Text { get; }

        InfoType Type { get; }

        /// <summary>
        /// When true, Text is treated as HTML rather than plain text.
        /// </summary>
        bool ContainsHtml { get; }

        [LocalizationRequired(false)]
        [CanBeNull]
        string Id { get; }

        bool HandlesLinkClicks { get; }
        void OnLinkClicked(InfoBarLinkClickedEventArgs eventArgs);

        bool IsImportant { get; }

        bool AllowClosing { get; }

        bool IsUnique { get; }

        bool IsPinned { get; }
    }

    /// <summary>
    /// Possible types (functions) of an InfoBar.
    /// </summary>
    public enum InfoType
    {
        /// <summary>
        /// An information was provided.
        /// </summary>
        Information,
        /// <summary>
        /// An warning has to be provided.
        /// </summary>
        Warning,
        /// <summary>
        /// An error ocured.
        /// </summary>
        Error
    }
}
