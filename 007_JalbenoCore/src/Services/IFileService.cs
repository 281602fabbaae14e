using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Services
{
    /// <summary>
    /// InformOnly is 0, so default(FileErrorAction) is InformOnly, not None.
    /// </summary>
    public enum FileErrorAction
    {
        InformOnly,
        None,
        UseAlternative
    }

    /// <summary>
    /// Receives the target file name. Exceptions it throws are handled according to the
    /// FileErrorAction passed alongside it.
    /// </summary>
    public delegate void FileOperationHandler(string fileName);

    /// <summary>
    /// Successful is 0, so default(FileOperationResult) reads as Successful.
    /// </summary>
    public enum FileOperationResult
    {
        Successful,
        Failed,
        Cancelled
    }

    /// <summary>
    /// By their documentation, SaveAs does not throw when the handler fails, while Save throws.
    /// Callers of Save need their own exception handling.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Saves a given file with a different name / extension.
        /// </summary>
        /// <param name="fileName">The file name, is also used as display name for the file dialog.</param>
        /// <param name="operationHandler">The callback function called with the target file name.</param>
        /// <param name="fileErrorAction">The action to execute if the operationHandler throws an exception</param>
        /// <param name="dialogFilter">The filter for the file save dialog.</param>
        /// <param name="ensureFileHasFilterExtension">Checks to match current desired extension with extension in dialogFilter</param>
        /// <param name="filterIndex">Filter dialog with index for "Save as" Standard value is 0. TPro 28970</param>
        /// <returns>
        /// Returns true upon success.
        /// Does <b>not</b> throw an exception if the file could not be created (operationHandler throws an exception)
        /// </returns>
        FileOperationResult SaveAs([CanBeNull] string fileName, FileOperationHandler operationHandler, FileErrorAction fileErrorAction, 
            string dialogFilter, bool ensureFileHasFilterExtension = true, int filterIndex = 0);

        /// <summary>
        /// Saves a given file
        /// </summary>
        /// <param name="fileName">The name of the file to save.</param>
        /// <param name="operationHandler">The callback function called with the given file name.</param>
        /// <param name="fileErrorAction">The action to execute if the operationHandler throws an exception</param>
        /// <returns>
        /// Returns true upon success.
        /// If the file could not be created, an exception with details is thrown.
        /// </returns>
        FileOperationResult Save(string fileName, FileOperationHandler operationHandler, FileErrorAction fileErrorAction);

        /// <summary>
        /// Opens the file with the given operationHandler.
        /// If file name is null or no file exists the standard openFileDialog is opened.
        /// </summary>
        FileOperationResult Open(FileOperationHandler operationHandler, FileErrorAction fileErrorAction, string dialogFilter);

        /// <summary>
        /// Same handler and error-action contract as the overload above, plus a starting fileName.
        /// </summary>
        FileOperationResult Open(string fileName, FileOperationHandler operationHandler, FileErrorAction fileErrorAction, string dialogFilter);
    }
}
