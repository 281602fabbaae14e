/*
 * Runs a configured command as a scheduled task. Configure stores the settings object, and Execute
 * later passes its CommandId, with a null second argument, to the command service on a thread-pool
 * thread.
 */
using System.Threading.Tasks;
using Jalbeno.Core.Commands;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.TaskScheduler
{
  public class ExecuteCommandTask : ITask, IConfigurable<object>
  {
    public ExecuteCommandTask(ICommandService commandService)
    {
      m_commandService = commandService;
    }

    public string SettingsType { get; }

    public async Task Execute(ITaskExecutionContext context)
    {
      await Task.Run(() => { m_commandService.ExecuteCommand(m_configuration.CommandId, null); });
    }

    private readonly ICommandService m_commandService;
    private ExecuteCommandTaskConfiguration m_configuration;

    public void Configure(object configuration)
    {
      // Configure must run before Execute, which reads CommandId from this field. Any other object
      // type throws InvalidCastException here.
      m_configuration = (ExecuteCommandTaskConfiguration)configuration;
    }
  }

  public class ExecuteCommandTaskConfiguration
  {
    public string CommandId { get; set; }
  }
}
