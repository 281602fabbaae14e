/*
 * Command that closes the shell's main window when executed; it uses no configuration and can
 * always run.
 */
namespace Jalbeno.Core.Commands
{
	public class CloseApplicationCommand : ICommand
	{
		private readonly IShell m_shell;

		public CloseApplicationCommand(IShell shell)
		{
			m_shell = shell;
		}

		public void Configure(ICommandConfiguration configuration)
		{
			// Nothing to do here.
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			m_shell.CloseMainWindow();
		}
	}
}
