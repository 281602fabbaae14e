using System.Collections.Generic;
using Jalbeno.Core.Commands;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Validation;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Regions
{
    /// <summary>
    /// Provides the interface for a view-controller that manages a pagedview
    /// </summary>
    public interface IPagedViewController : IConfigurable<object>
    {
        /// <summary>
        /// Gets all the pages that should be shown in the View
        /// </summary>
        IEnumerable<IPage> GetPages();

        /// <summary>
        /// Tries to validate the given view-data. If the viewdata could be applied without errors,
        /// the result will be empty.
        /// </summary>
        ValidationResult Validate(object viewData);

        /// <summary>
        /// checks if there are unsaved changes
        /// </summary>
        bool IsViewDataDirty(object viewData);

        /// <summary>
        /// Saves the given viewdata
        /// </summary>
        OperationResult SaveViewData(object viewData);

        /// <summary>
        /// Provides the view title for the given view-data object
        /// </summary>
        string GetViewCaption(object viewData);

        /// <summary>
        /// Provides a unique id 
        /// </summary>
        int GetUniqueId(object viewData);

        /// <summary>
        /// Event that is raised when a refresh of the view is requested
        /// </summary>
        /// <param name="viewData"></param>
        void RequestRefresh(object viewData);

        /// <summary>
        /// Determines if the view can be printed
        /// </summary>
        bool ShowPrintButton { get; }

        /// <summary>
        /// Determines of the view can be deleted
        /// </summary>
        bool ShowDeleteButton { get; }

        /// <summary>
        /// Determines if the view can be refreshed
        /// </summary>
        bool ShowRefreshButton { get; }

        /// <summary>
        /// Tries to delete the given viewdata
        /// </summary>
        OperationResult Delete(object viewData);

        /// <summary>
        /// Prints the given viewdata
        /// </summary>
        void Print(object viewData);

        /// <summary>
        /// Sets a reference to the view that uses this view-controller
        /// </summary>
        IPagedView PagedView { get; set; }

        /// <summary>
        /// Called after the view has been freshly created or after the user has selected from a list
        /// </summary>
        void Initialize(object viewData);

        /// <summary>
        /// Called when the view is closing
        /// </summary>
        /// <param name="viewData"></param>
        void ViewClosing(object viewData);

        /// <summary>
        /// Determines if the given viewdata cannot be written
        /// </summary>
        /// <returns></returns>
        bool IsReadOnly(object viewData);
    }
}
