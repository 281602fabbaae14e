using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using System;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.Extensions.Hosting;
using AbsenceApprovalHelpers;



namespace Absents;


[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class EventHandler : BackgroundService
{
  internal readonly IServiceProvider serviceProvider;

  public EventHandler(IServiceProvider serviceProvider)
  {
    this.serviceProvider = serviceProvider;
  }

  /// <summary>Runs the handler loop until the host stops.</summary>
  protected override Task ExecuteAsync(CancellationToken stoppingToken) => handle(stoppingToken);

  internal Task<Unit> handle(CancellationToken stoppingToken)
  {
    // The step receives this instance and the stopping token, so its work can reach
    // serviceProvider and see cancellation.
    FSharpFunc<Unit, ResumableCode<TaskStateMachineData<Unit>, Unit>> step = new OutboxQueries.BackgroundWorkStep(this, stoppingToken);
    var code = new ResumableCode<TaskStateMachineData<Unit>, Unit>(new OutboxQueries.ResumableStepInvoker(step).Invoke);
    // RunDynamic runs the resumable code without a compiled state machine.
    return TaskBuilder.RunDynamic<Unit>(code);
  }
}
