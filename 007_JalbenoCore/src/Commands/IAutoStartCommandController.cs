/*
 * Answers with a single boolean whether auto-start is activated.
 */
namespace Jalbeno.Core.Commands
{
    public interface IAutoStartCommandController
    {
        bool IsAutoStartActivated();
    }
}
