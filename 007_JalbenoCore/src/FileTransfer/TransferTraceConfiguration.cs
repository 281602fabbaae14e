/*
 * Holds four settable trace flags for IFileTransferTraceConfiguration; no defaults are set, so
 * each starts false.
 */
namespace Jalbeno.Core.FileTransfer
{
    public class TransferTraceConfiguration : IFileTransferTraceConfiguration
    {
        public bool LogFunctions { get; set; }
        public bool LogIP { get; set; }
        public bool LogUserName { get; set; }
        public bool LogPassword { get; set; }
    }
}
