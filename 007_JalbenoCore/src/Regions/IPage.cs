/*
 * One page of a paged view: a localized caption, its control and model, an order index, and hooks
 * for closing and refresh. OnBeforeClosing can cancel the close through its CancelEventArgs.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Regions
{
    public interface IPage
    {
        [LocalizationRequired(true)]
        [NotNull]
        string Caption { get; }

        [NotNull]
        UserControl PageControl { get; }

        [NotNull]
        object PageModel { get; set; }

        void OnBeforeClosing([NotNull] CancelEventArgs args);

        void OnClose();

        void RequestRefresh();

        int OrderIndex { get; }
    }
}
