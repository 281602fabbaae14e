/*
 * Derives a view name, which may be null, from a view configuration that is not null.
 */
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
    public interface IViewNameGenerator
    {
        [CanBeNull] string GetViewName([NotNull] IViewConfiguration viewConfiguration);
    }
}
