namespace Jalbeno.Core.Events
{
    /// <summary>
    /// Plain info bar content filled in by its creator; it handles no link clicks and may be closed.
    /// </summary>
    public class InfoBarData : IInfoBarData
    {
        public string Text { get; set; }

        public InfoType Type { get; set; }

        public bool ContainsHtml { get; set; }

        public string Id { get; set; }

        public bool HandlesLinkClicks => false;

        public void OnLinkClicked(InfoBarLinkClickedEventArgs eventArgs)
        {
        }

        public bool IsImportant { get; set; }

        public bool AllowClosing { get; set; } = true;

        public bool IsUnique { get; set; }

        public bool IsPinned { get; set; }
    }
}
