using Jalbeno.Framework.Tools;

namespace Jalbeno.Export
{
    /// <summary>
    ///     Represents settings for an activity export
    /// </summary>
    public class ActivityExportSettings
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the ActivityExportSettings class.
        /// </summary>
        /// <param name="period">Period that should be exported</param>
        /// <param name="filename">File name the export should be written to</param>
        public ActivityExportSettings(Zeitraum period, string filename)
        {
            // Both values are stored as given; no null or range check is made here.
            ExportPeriod = period;
            OutputFileName = filename;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the time period that should be exported
        /// </summary>
        public Zeitraum ExportPeriod { get; private set; }

        /// <summary>
        ///     Gets the file name that the export should be written to
        /// </summary>
        public string OutputFileName { get; private set; }

        #endregion
    }
}
