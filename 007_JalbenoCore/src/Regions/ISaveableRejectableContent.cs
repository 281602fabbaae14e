/*
 * Saveable content that can also discard its changes, reporting an OperationResult.
 */
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Regions
{
    public interface ISaveableRejectableContent : ISaveableContent
    {
        [NotNull]
        OperationResult RejectChanges();
    }
}
