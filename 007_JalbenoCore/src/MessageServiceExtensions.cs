/*
 * Short overloads over IMessageService that fill in an empty caption, a null exception, message
 * level 2 and a false flag before calling the service's full methods. Most ShowError overloads
 * funnel into the message-caption-exception overload, which fixes the level at 2. ShowMessage
 * chooses error, warning or information display from a Message's type.
 */
using System;
using System.Windows.Forms;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core
{
	public static class MessageServiceExtensions
	{
		public static void ShowInformation(this IMessageService service, [LocalizationRequired] string message, IWin32Window owner = null)
		{
            service.ShowInformation(message, string.Empty, owner);
		}

        public static void ShowWarning(this IMessageService service, [LocalizationRequired] string message, IWin32Window owner = null)
        {
            service.ShowWarning(message, string.Empty, owner);
        }

        public static void ShowWarningTopMost(this IMessageService service, [LocalizationRequired] string message, IWin32Window owner = null)
        {
            service.ShowWarningTopMost(message, string.Empty, owner);
        }

        /// <summary>
        /// This overload routes through the caption overload with an empty caption, so it also ends
        /// up at message level 2.
        /// </summary>
        public static void ShowError(this IMessageService service, [LocalizationRequired] string message, [CanBeNull] Exception error, IWin32Window owner = null)
        {
            ShowError(service, message, string.Empty, error, owner);
        }

        public static void ShowError(this IMessageService service, [LocalizationRequired] string message, [LocalizationRequired(true)] string caption, [CanBeNull] Exception error, IWin32Window owner = null)
        {
            // Every ShowError overload in this class uses level 2, except the one that takes
            // messageLevel explicitly. The false argument is passed the same way in all of them.
            service.ShowError(message, caption, error, 2, false, owner);
        }

        /// <summary>
        /// This is the only overload that lets the caller pick the message level; it does not go
        /// through the caption overload.
        /// </summary>
        public static void ShowError(this IMessageService service, [LocalizationRequired] string message, Exception error, int messageLevel, IWin32Window owner = null)
        {
            service.ShowError(message, string.Empty, error, messageLevel, false, owner);
        }

        public static void ShowError(this IMessageService service, [LocalizationRequired] string message, IWin32Window owner = null)
        {
            ShowError(service, message, string.Empty, null, owner);
        }

        /// <summary>
        /// Message and caption are both empty here, so the exception is the only content handed to
        /// the service.
        /// </summary>
        public static void ShowError(this IMessageService service, Exception error, IWin32Window owner = null)
        {
            ShowError(service, string.Empty, string.Empty, error, owner);
        }

        /// <summary>
        /// A caption with no exception passes null for the error and keeps level 2.
        /// </summary>
        public static void ShowError(this IMessageService service, [LocalizationRequired] string message, [LocalizationRequired] string caption, IWin32Window owner = null)
        {
            ShowError(service, message, caption, null, owner);
        }

        /// <summary>
        /// The third argument of the service's AskYesNoQuestion is always false from this
        /// shorthand.
        /// </summary>
        public static MessageServiceResult AskYesNoQuestion(this IMessageService service, [LocalizationRequired] string question, IWin32Window owner = null)
        {
            return service.AskYesNoQuestion(question, string.Empty, false, owner);
        }

        public static MessageServiceResult AskYesNoCancelQuestion(this IMessageService service, [LocalizationRequired] string question, IWin32Window owner = null)
        {
            return service.AskYesNoCancelQuestion(question, string.Empty, owner);
        }

        public static MessageServiceResult AskYesNoWarning(this IMessageService service, [LocalizationRequired] string question, IWin32Window owner = null)
        {
            return service.AskYesNoWarning(question, string.Empty, owner);
        }

        public static MessageServiceResult AskYesNoCancelWarning(this IMessageService service, [LocalizationRequired] string question, IWin32Window owner = null)
        {
            return service.AskYesNoCancelWarning(question, string.Empty, owner);
        }

        /// <summary>
        /// The caption is empty, and confirmationText is passed to the service as given.
        /// </summary>
        public static bool AskConfirmationQuestion(this IMessageService service, [LocalizationRequired] string question, [LocalizationRequired] string confirmationText, IWin32Window owner = null)
        {
            return service.AskConfirmationQuestion(question, string.Empty, confirmationText, owner);
        }

        /// <summary>
        /// Any type other than Error or Warning, including unexpected values, is shown as
        /// information.
        /// </summary>
        public static void ShowMessage(this IMessageService service, Framework.Message message, IWin32Window owner = null)
		{
			switch(message.Type)
			{
				// The casts select the overload taking both a caption and an exception. Unlike the
				// other shorthands, this one passes a null caption rather than an empty string.
				case MessageType.Error: ShowError(service, message.Description, (string)null, (Exception)null, owner); break;
				case MessageType.Warning: ShowWarning(service, message.Description, owner); break;
				default: ShowInformation(service, message.Description, owner); break;
			}
		}		
	}
}
