/*
 * Switches choosing what file transfer logging records: functions, IP, user name and password.
 */
namespace Jalbeno.Core.FileTransfer
{
    public interface IFileTransferTraceConfiguration
    {
        bool LogFunctions { get; set; }
        bool LogIP { get; set; }
        bool LogUserName { get; set; }
        bool LogPassword { get; set; }
    }
}
