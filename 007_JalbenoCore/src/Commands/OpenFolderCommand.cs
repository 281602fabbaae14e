/*
 * Opens the folder named by the configuration's "folder" parameter in Windows Explorer. Configure
 * must run before Execute, which otherwise throws. Execute expands environment variables in the
 * path and shows an error through the message service when the parameter is missing or the folder
 * does not exist.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.Commands
{
	public class OpenFolderCommand : ICommand
	{
		private readonly IMessageService m_messageService;
		private ICommandConfiguration m_configuration;

		public OpenFolderCommand(IMessageService messageService)
		{
			m_messageService = messageService;
		}

		private void OpenFolderInExplorer(string folder)
		{
			if (!Directory.Exists(folder))
			{
				m_messageService.ShowError(string.Format(Resources.OpenFolderCommand_FolderDoesNotExist, folder), null);
				return;
			}
			Process.Start("explorer.exe", folder);
		}

		#region ICommand Members

		public void Configure(ICommandConfiguration configuration)
		{
			m_configuration = configuration;
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			if (m_configuration == null)
			{
				throw new InvalidOperationException("Command not configured properly.");
			}

			string filePath;
			// A missing key is reported as an error, but a key that is present with an empty value
			// makes Execute return without any message.
			if (!m_configuration.Parameters.TryGetValue("folder", out filePath))
			{
				m_messageService.ShowError(Resources.OpenFolderCommand_MissingParameterFolder, null);
				return;
			}

			if (string.IsNullOrEmpty(filePath))
			{
				return;
			}

			// A value such as "%TEMP%\logs" becomes a concrete path before the existence check and
			// before it is passed to explorer.exe.
			filePath = Environment.ExpandEnvironmentVariables(filePath);
			OpenFolderInExplorer(filePath);
		}

		#endregion
	}
}
