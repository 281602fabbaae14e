namespace Jalbeno.Core.Forms.MailMerge
{
    /// <summary>
    /// Receives the progress of a long run (such as a mail merge over many records).
    /// </summary>
    public interface IProgressReporter
    {
        /// <summary>Done <paramref name="done"/> of <paramref name="total"/> items; <paramref name="text"/> says which.</summary>
        void Report(int done, int total, string text);

        /// <summary>Set by the receiver to stop the run after the current item.</summary>
        bool IsCancelled { get; }
    }
}
