/*
 * Content that exposes the page host holding its pages.
 */
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Regions
{
    public interface IPagedContent
    {
        [NotNull]
        IPageHost PageHost { get; }
    }
}
