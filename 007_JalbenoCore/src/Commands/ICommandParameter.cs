/*
 * A command parameter, held as a plain pair of name and string value.
 */
namespace Jalbeno.Core.Commands
{
    public interface ICommandParameter
    {
        string Name { get; }
        string Value { get; }
    }
}
