/*
 * Declares user message boxes for information, warnings and errors, plus yes/no, yes/no/cancel and
 * typed-confirmation questions. Text parameters carry [LocalizationRequired], and every method
 * takes an optional IWin32Window owner that defaults to null.
 */
using System;
using System.Windows.Forms;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core {
	public interface IMessageService {
		void ShowInformation([LocalizationRequired]string message, [LocalizationRequired]string caption, IWin32Window owner = null);
		void ShowWarning([LocalizationRequired]string message, [LocalizationRequired]string caption, IWin32Window owner = null);
		void ShowWarningTopMost([LocalizationRequired]string message, [LocalizationRequired]string caption, IWin32Window owner = null);
		/// <summary>
		/// error may be null; messageLevel and allowSendMail have no defaults and must always be
		/// supplied.
		/// </summary>
		void ShowError([LocalizationRequired]string message, [LocalizationRequired]string caption, [CanBeNull] Exception error, int messageLevel, bool allowSendMail, IWin32Window owner = null);
		MessageServiceResult AskYesNoWarning([LocalizationRequired]string question, [LocalizationRequired]string caption, IWin32Window owner = null);
		/// <summary>
		/// Overload that lets the caller choose the default button, which the other overload leaves
		/// to the implementation.
		/// </summary>
		MessageServiceResult AskYesNoWarning([LocalizationRequired]string question, [LocalizationRequired]string caption, MessageBoxDefaultButton defaultButton, IWin32Window owner = null);
		MessageServiceResult AskYesNoCancelWarning([LocalizationRequired]string question, [LocalizationRequired]string caption, IWin32Window owner = null);
		/// <summary>
		/// defaultNo, false by default, is this method's own way of selecting the default answer.
		/// </summary>
		MessageServiceResult AskYesNoQuestion([LocalizationRequired]string question, [LocalizationRequired]string caption, bool defaultNo = false, IWin32Window owner = null);
		MessageServiceResult AskYesNoQuestionTopMost([LocalizationRequired]string question, [LocalizationRequired]string caption, IWin32Window owner = null);
		MessageServiceResult AskYesNoCancelQuestion([LocalizationRequired]string question, [LocalizationRequired]string caption, IWin32Window owner = null);
		/// <summary>
		/// Returns bool rather than MessageServiceResult and takes a third localized
		/// confirmationText.
		/// </summary>
		bool AskConfirmationQuestion([LocalizationRequired] string question, [LocalizationRequired] string caption, [LocalizationRequired] string confirmationText, IWin32Window owner = null);
	}
}
