/*
 * A paged view that notifies property changes, tracks whether it is active, and shows info bar
 * messages that can be removed by id or all at once.
 */
using System.ComponentModel;

using Jalbeno.Core.Events;
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Regions
{
    public interface IPagedView : IView, INotifyPropertyChanged, IActiveAware, IPagedContent
    {
        void AddInfo(InfoBarData data);
        void RemoveAllInfo();
        void RemoveInfo(string id);
    }
}
