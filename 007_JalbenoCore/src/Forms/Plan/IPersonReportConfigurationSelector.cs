/*
 * Widget for choosing a person report: it exposes the current report and a selected period, raises
 * events for a changed current report and for add, remove and edit requests, and has an Initialize
 * step.
 */
using System;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan
{
    public interface IPersonReportConfigurationSelector : IPersonReportControl
    {
        ts_DataPersonReport Current { get; }

        event EventHandler CurrentChanged;
        event EventHandler AddNewReport;
        event EventHandler RemoveCurrentReport;
        event EventHandler EditCurrentReport;

        void Initialize();

        Zeitraum SelectedPeriod { get; set; }
    }
}
