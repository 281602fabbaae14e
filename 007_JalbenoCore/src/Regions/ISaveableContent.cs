/*
 * Content that can be saved, reporting whether saving is possible, whether there are changes, and
 * the result of the save.
 */
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Regions
{
    public interface ISaveableContent
    {
        [NotNull]
        OperationResult CanSave { get; }

        bool HasChanges { get; }

        [NotNull]
        OperationResult Save();
    }
}
