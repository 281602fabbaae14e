using Common.Logging;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Core.Services
{
    public class FileService : IFileService
    {
        private readonly ILog m_log;
        private readonly IMessageService m_messageService;
        private readonly IMainWindow m_mainWindow;

        /// <summary>
        /// The constructor only stores the injected log, message service and main window.
        /// </summary>
        public FileService(ILog log, IMessageService messageService, IMainWindow mainWindow)
        {
            m_messageService = messageService;
            m_mainWindow = mainWindow;
            m_log = log;
        }

    }
}
