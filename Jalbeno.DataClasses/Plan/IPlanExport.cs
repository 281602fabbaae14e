using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The settings of a schedule export: what is exported for which period, where to and in which form.</summary>
    public interface IPlanExport
    {
        string ExportClass { get; }
        string ExportPfad { get; }
        ZipSettings ZipSettings { get; }
        FileTransferSettings FileTransferSettings { get; }
        string Name { get; }
        Zeitraum ExportPeriod { get; }
        Zeitraum CastExportPeriod { get; }
        bool ExportCastData { get; }
        ts_DataMailingList Filter { get; }
        int ExportFormat { get; }
        int PlanExportID { get; }
        bool UseNoQuotes { get; }
        char ValueSeparator { get; }
    }
}
