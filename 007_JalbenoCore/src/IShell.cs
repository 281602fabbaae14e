/*
 * Declares the shell that controls the main window's lifetime: showing, reloading, closing and
 * exiting, with events when the window is shown or closed.
 */
using System;
using System.Windows.Forms;

namespace Jalbeno.Core {
	public interface IShell {
		event EventHandler MainWindowShown;
		Jalbeno.Core.Interfaces.IMainWindow MainWindow { get; }
		bool IsApplicationExiting { get; }
		void ReLoadMainWindow();
		bool CloseMainWindow();
		void ShowMainWindow();
		bool ExitApplication();
		event EventHandler MainWindowClosed;
	}
}
