/*
 * Holds what a task dialog returned: the overall result, the chosen command and radio button
 * values, and the verification box state.
 */
namespace Jalbeno.Core
{
    public class TaskDialogResult
    {
        public MessageServiceResult DialogResult { get; set; }
        public int CommandButtonResult { get; set; }
        public int RadioButtonResult { get; set; }

        public bool VerificationChecked { get; set; }
    }
}
