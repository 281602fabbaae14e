/*
 * A view parameter: a name paired with an untyped object value.
 */
namespace Jalbeno.Core.Commands
{
    public interface IViewParameter
    {
        string Name { get; }
        object Value { get; }
    }
}
