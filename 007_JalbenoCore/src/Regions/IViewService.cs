/*
 * Manages views: registers configurations, checks and shows views by id, finds them by name, and
 * saves or closes them. ShowView can open a new instance in a chosen region, and both ShowView and
 * GetView may return null.
 */
using System.Collections.Generic;
using Jalbeno.Core.Commands;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Regions
{
    public interface IViewService
    {
        bool CloseView(IView view, bool force, bool askToSave);
        bool SaveView(IView view, bool askToSave = false);
        [CanBeNull]
        IView GetView(string name);
        bool CanShowView(string viewId);
        void RegisterView(IViewConfiguration viewConfiguration);
        [CanBeNull]
        IView ShowView(string viewId, object parameter, bool openNew = false, string region = null);
        IEnumerable<IViewConfiguration> RegisteredConfigurations { get; }
    }
}
