/*
 * View for person reports: it holds the report configuration, exposes the configuration selector,
 * offers current-changed, add, remove and edit events like the selector's, and can refresh its
 * widgets.
 */
using System;

namespace Jalbeno.Core.Forms.Plan
{
    public interface IPersonReportView
    {
        PersonReportConfiguration ReportConfiguration { get; set; }

        event EventHandler CurrentReportChanged;
        event EventHandler AddNewReport;
        event EventHandler RemoveCurrentReport;
        event EventHandler EditCurrentReport;

        void RefreshWidgets();

        IPersonReportConfigurationSelector ConfigurationSelector { get; }
    }
}
