using Jalbeno.Framework;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core.Plan
{
    /// <summary>
    /// Provides a mechanism to create a printable plan document by filling the predefined elements with diposition content.
    /// </summary>
    public interface IDocumentBuilder<T>
    {
        void Cancel();

        /// <summary>
        /// settings is an untyped object; its expected type is not fixed by this interface.
        /// </summary>
        void FillDocument(TsDocument doc, T plan, object settings);
        
        event StatusChangedEventHandler ProgressChanged;
    }
}
