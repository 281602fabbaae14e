using System.ComponentModel;

namespace Jalbeno.Core
{
    /// <summary>
    /// Represents a task that can be executed sequentially
    /// to a task queue in a separate thread or in a dedicated thread.
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// Gets or sets a value indicating whether to report progress as events. 
        /// The default value is <see langword="false"/>, for performance.
        /// </summary>
        bool ReportProgress { get; set; }
        /// <summary>
        /// Occurs when there is progress in the task.
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;
        /// <summary>Performs the work for the task.</summary>
        void Run();
    }
}
