/*
 * Turns an IActionConfiguration into a runnable action. Configure stores the configuration, and
 * every descriptive property reads through it, so Configure must run before any property is read.
 * Enabled and Available ask the command service about CommandId and treat a null CommandId as
 * always enabled and available. Run looks up the command and executes it with the caller's
 * parameter; when no command is found, it shows a localized error naming the CommandId.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.Actions
{
    public class Action : IAction, IConfigurable<IActionConfiguration>
    {
        private readonly ICommandService m_commandService;
        private readonly IMessageService m_messageService;
        private IActionConfiguration m_config;

        public Action(ICommandService commandService, IMessageService messageService)
        {
            m_commandService = commandService;
            m_messageService = messageService;
        }

        public string Id => m_config.Id;
        public string Label => m_config.Label;
        public string LabelId => m_config.LabelId;
        public string CommandId => m_config.CommandId;
        public string ParentId => m_config.ParentId;
        public string ToolTipId => m_config.ToolTipId;
        public string ToolTip => m_config.ToolTip;
        public int OrderIndex => m_config.OrderIndex;
        public string IconId => m_config.IconId;

        public bool Enabled
        {
            get
            {
                if (CommandId == null)
                    return true;

                // Passes a null parameter, so enablement is judged without the value later given
                // to Run.
                return m_commandService.CanExecuteCommand(CommandId, null);
            }
        }

        public bool Available
        {
            get
            {
                if (CommandId == null)
                    return true;

                return m_commandService.IsAvailable(CommandId);
            }
        }

        public void Run(object parameter)
        {
            var command = m_commandService.GetCommand(CommandId);
            if (command == null)
            {
                m_messageService.ShowError(string.Format(Resources.Action_Run_CommandNotRegistered, CommandId));
                return;
            }

            command.Execute(parameter);
        }

        public Dictionary<string, string> CommandParameters => m_config.CommandParameters;
        public ActionStyle Style => m_config.Style;

        /// <summary>
        /// Replaces the stored configuration; later property reads reflect the new one.
        /// </summary>
        public void Configure(IActionConfiguration configuration)
        {
            m_config = configuration;
        }
    }
}
