using System;

namespace Jalbeno.Core.Events
{
    /// <summary>A click on a link of an info bar: the link's name; the handler may hide the bar (Visible = false).</summary>
    public class InfoBarLinkClickedEventArgs : EventArgs
    {
        public InfoBarLinkClickedEventArgs(string link)
        {
            Link = link;
        }

        public string Link { get; }

        public bool Visible { get; set; } = true;
    }
}
