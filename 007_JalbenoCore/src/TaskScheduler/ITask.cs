/*
 * Asynchronous scheduled task that receives an execution context and names its settings type.
 */
using System.Threading.Tasks;

namespace Jalbeno.Core.TaskScheduler
{
  public interface ITask
  {
    Task Execute(ITaskExecutionContext context);
    string SettingsType { get; }
  }
}
