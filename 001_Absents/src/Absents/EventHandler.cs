/*
 * Runs as a hosted background loop that reads items published on AbsenceDbSubject's channel and
 * reacts only to UserCreated. For each new user that has a person, it creates one DI scope, loads
 * each open user absence request from the event store, and sends a ResolvePersonUser command
 * through HandleCommand when an approval node lists that person as a reviewer.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using AbsenceApprovalHelpers;
using Absents.Db;
using Jalbeno.Absences;
using Jalbeno.Data;



namespace Absents;


[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class EventHandler : BackgroundService
{
  /// <summary>
  /// Root provider. The logger comes from it directly, and every event gets its own scope for the
  /// scoped database contexts.
  /// </summary>
  internal readonly IServiceProvider serviceProvider;

  public EventHandler(IServiceProvider serviceProvider)
  {
    this.serviceProvider = serviceProvider;
  }

  /// <summary>Runs the handler loop until the host stops.</summary>
  protected override Task ExecuteAsync(CancellationToken stoppingToken) => handle(stoppingToken);

  /// <summary>
  /// Reads what the program publishes on AbsenceDbSubject until the host stops. A new user (UserCreated) becomes the
  /// approver of the open requests that wait for the user's person. One failing item is logged and does not stop the loop.
  /// </summary>
  internal async Task<Unit> handle(CancellationToken stoppingToken)
  {
    // GetService returns null when no logger is registered, so logging below uses ?. and never
    // throws.
    var logger = serviceProvider.GetService<ILogger<EventHandler>>();
    try
    {
      // Cancelling stoppingToken makes ReadAllAsync throw OperationCanceledException, which the
      // outer catch swallows so shutdown ends quietly.
      await foreach (var item in AbsenceDbSubject.channel.Reader.ReadAllAsync(stoppingToken))
      {
        try
        {
          if (item is UserCreated created) await ResolveUser(created.UserId);
        }
        catch (Exception e)
        {
          logger?.LogError(e, "Absence event {Item} failed", item);
        }
      }
    }
    catch (OperationCanceledException)
    {
    }
    // null is the runtime value of F# unit.
    return null;
  }

  private async Task ResolveUser(UserId userId)
  {
    // One scope serves both database contexts and the command handler for this user, and it is
    // disposed after the last request.
    using var scope = serviceProvider.CreateScope();
    var user = await scope.ServiceProvider.GetRequiredService<JalbenoContext>().Users.FindAsync(userId.Item);
    // An unknown user id or a user without a person has nothing to resolve.
    if (user?.PersonId == null) return;
    var personId = PersonId.NewPersonId(user.PersonId.Value);
    var db = scope.ServiceProvider.GetRequiredService<AbsentApprovalWorkflowDb>();
    // Only user-submitted requests still in request status are checked.
    var open = await db.PersonStatus.Where(p => p.IsUserRequest && p.ApprovalStatus == Jalbeno.DataTypes.Enums.eStatusStatus.request).Select(p => p.PersonStatusId).ToListAsync();
    foreach (var requestId in open)
    {
      var state = await Jalbeno.Absences.EventStore.store.LoadState(db, requestId);
      // Item1 of each reviewer entry is matched by value against the new user's PersonId.
      var waits = state.nodes.Any(n => n.details is AbsentApprovalNodeDetails.Approval a && a.Item.reviewers.Any(r => r.Item1.Equals(personId)));
      if (waits) await HandleCommand.handleCommand(scope.ServiceProvider, requestId, AbsentApprovalCommand.NewResolvePersonUser(personId, userId));
    }
  }
}
