namespace Jalbeno.Core
{
    /// <summary>
    /// Represents the user interaction result of a message.
    /// </summary>
    public enum MessageServiceResult
    {
        /// <summary>
        /// Returned when no interaction happened. There may be multiple reasons for this to happen, like a timeout or the system is doing a shutdown and the dialog was closed before interaction.
        /// </summary>
        None,

        /// <summary>
        /// Cancel
        /// </summary>
        Cancel,

        /// <summary>
        /// No
        /// </summary>
        No,

        /// <summary>
        /// Yes
        /// </summary>
        Yes,

        /// <summary>
        /// OK
        /// </summary>
        OK,

        /// <summary>
        /// Continue
        /// </summary>
        Ignore,

        /// <summary>
        /// Retry
        /// </summary>
        Retry,

        /// <summary>
        /// Abort
        /// </summary>
        Abort
    }
}
