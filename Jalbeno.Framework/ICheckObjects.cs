using System.Collections.Generic;

namespace Jalbeno.Framework
{
    /// <summary>
    /// An item of a check list shown to the user before an action: checked items are applied, the others rejected.
    /// </summary>
    public interface ICheckObjects
    {
        string Text { get; }
        bool Checked { get; set; }
        bool Collapsed { get; set; }
        string TrueText { get; set; }
        string FalseText { get; set; }
        IList<Message> Messages { get; }
        IList<ICheckObjects> CheckObjects { get; }

        /// <summary>Applies a checked item and rejects an unchecked one; false if the handler refused.</summary>
        bool Perform();
    }
}
