/*
 * Configurable command with a can-execute check and an execute call; both accept a nullable
 * parameter.
 */
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
    public interface ICommand : IConfigurable<ICommandConfiguration>
    {
        bool CanExecute([CanBeNull] object parameter);
        void Execute([CanBeNull] object parameter);
    }
}
