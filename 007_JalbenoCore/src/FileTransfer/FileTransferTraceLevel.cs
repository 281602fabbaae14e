/*
 * Severity of a file transfer log message, from Verbose (0) up to Error (3).
 */
namespace Jalbeno.Core.FileTransfer
{
    public enum FileTransferTraceLevel
    {
        Verbose,
        Info,
        Warn,
        Error
    }
}
