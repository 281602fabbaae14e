using System;
using System.ComponentModel;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.CommandLineParser.Arguments;

namespace Jalbeno.Export
{
    /// <summary>
    /// Base class for export plugins that are intended to be loaded by <see cref="ExportManager"/>.
    /// </summary>
    public abstract partial class ActivityExportBase : IActivityExport
    {
        /// <summary>
        /// Gets an array of available export formats. Never null, might return an empty array though.
        /// </summary>
        public abstract IExportFileFormat[] SupportedExportFormats { get; }

        /// <summary>
        /// Gets the export's name.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the export's version as string.
        /// </summary>
        public abstract string Version { get; }

        /// <summary>
        /// Gets the export's revision as string.
        /// </summary>
        public abstract string Revision { get; }

        /// <summary>
        /// Performs the export.
        /// </summary>
        /// <param name="settings">The settings for the export to be performed.</param>
        /// <returns>Export result containing (accesable) files and further information.</returns>
        /// <exception cref="Exception">An exception occured during the export.</exception>
        public abstract ExportResult DoExport(IPlanExport settings);

        /// <summary>
        /// Calculates the progress in percent and initializes a ProgressChangedEventArgs.
        /// </summary>
        /// <param name="totalSoFar"></param>
        /// <param name="total"></param>
        /// <param name="text"></param>
        protected void ReportProgress(int totalSoFar, int total, string text = null)
        {
            // Progress events are built only when the flag is set, so exports can call this freely
            // without cost when nobody listens.
            if (ReportsProgress)
            {
                //Calculate percentage
                var progressPercentage = 0;
                // A total of zero or less reports 0 percent instead of dividing by zero. Example:
                // 7 of 8 gives floor(87.5) = 87.
                if (total > 0)
                    progressPercentage = (int) Math.Floor(100.0*totalSoFar/total);
                //Construct EventArgs
                var progressEventArgs = new ProgressChangedEventArgs(progressPercentage, text);
                //Raise event
                OnProgressChanged(progressEventArgs);
            }
        }

        /// <summary>
        /// Raises the ProgressChanged event.
        /// </summary>
        /// <param name="e">ProgessChangedEventArgs containing  e.g. the progress percentage.</param>
        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            // The null-conditional invoke makes raising the event a no-op when no handler is
            // attached.
            ProgressChanged?.Invoke(this, e);
        }

        #region IExportProvider Members

        /// <summary>
        /// Occurs when progress changed.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        #endregion

        #region IActivityExport Members

        /// <summary>
        /// Returns true if the export supports disabling the cast data export.
        /// </summary>
        public virtual bool SupportsDisablingCastDataExport => false;

        /// <summary>
        /// Gets whether the export supports data filtering.
        /// </summary>
        public bool SupportsDataFiltering => SupportedDataFilters != ExportDataFilters.None;

        /// <summary>
        /// Gets the Filters supported by the export.
        /// </summary>
        public virtual ExportDataFilters SupportedDataFilters => ExportDataFilters.None;

        #endregion

        #region IExportProvider Members

        /// <summary>
        /// Gets the id of the ExportProvider.
        /// </summary>
        public string Id => FullName;

        /// <summary>
        /// Gets a description of the plugin.
        /// </summary>
        public virtual string Description => string.Empty;

        /// <summary>
        /// When render in obsolete, this is used as the description.
        /// </summary>
        [CanBeNull]
        public virtual string ObsoleteDescription => null;

        /// <summary>
        /// Gets or sets whether the export reports its progress.
        /// </summary>
        public bool ReportsProgress { get; set; }

        /// <summary>
        /// Returns the full name of the export provider. Should be [Name vX.Y.Z]
        /// </summary>
        public string FullName => Name + " v" + Version;

        /// <summary>
        /// Gets whether the export is obsolete and should not be rendered in the ui.
        /// </summary>
        public virtual bool IsObsolete => false;

        /// <summary>
        /// Loads the extended filter settings of the given export.
        /// </summary>
        public virtual ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export)
        {
            // The load and save members below throw unless a derived export overrides them;
            // callers should check the related capability first.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Saves the extended filter settings of the given export.
        /// </summary>
        public virtual void SaveExtendedFilterSettings(ts_DataPlanExport export, ExtendedFilterSettings filterSettings)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Loads the data settings of the given export.
        /// </summary>
        public virtual ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Saves the data settings of the given export.
        /// </summary>
        public virtual void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
