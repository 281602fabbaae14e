/*
 * Severities for protocol entries, verbosity levels for progress reports, and handler signatures
 * for a new protocol entry, an error text, and progress text with a percent value.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.Export
{
    public enum ProtocolEntryType
    {
        Information,
        Warning,
        Error
    }

    public enum ReportProgressLevel
    {
        None,
        Standard,
        Verbose
    }

    public delegate void ExportProtocolEntryAddedEventHandler(ProtocolEntryType type, string text);

    public delegate void ExportErrorEventHandler(string error);

    public delegate void ExportProgressEventHandler(string text, int percent);
}
