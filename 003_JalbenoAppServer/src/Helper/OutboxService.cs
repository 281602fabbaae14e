using Absents;
using Absents.Db;
using Jalbeno.Core.AppServer;
using Jalbeno.Data;
using Jalbeno.Mailing;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;

namespace Jalbeno.AppServer.Helper;

/// <summary>
/// Reads the change lists that the contexts publish after each save (JalbenoContextChannel), so that
/// they don't pile up in the unbounded channel, logs what was changed and hands new users on to the absence
/// workflow. Sends the mails that the
/// absence workflow queues in its Outbox table.
/// </summary>
public class OutboxService : BackgroundService
{
    private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(10);

    private readonly ILogger<OutboxService> _logger;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IHostApplicationLifetime _lifetime;

    public OutboxService(ILogger<OutboxService> logger, IServiceScopeFactory scopeFactory, IHostApplicationLifetime lifetime)
    {
        _logger = logger;
        _scopeFactory = scopeFactory;
        _lifetime = lifetime;
    }

    protected override Task ExecuteAsync(CancellationToken stoppingToken) =>
        Task.WhenAll(LogChangesAsync(stoppingToken), SendAbsenceMailsAsync(stoppingToken));

    private async Task LogChangesAsync(CancellationToken stoppingToken)
    {
        try
        {
            await foreach (var changes in JalbenoContextChannel.GetChannelReader.ReadAllAsync(stoppingToken))
            {
                foreach (var group in changes.GroupBy(c => (c.Key, c.Value.GetType().Name)))
                    _logger.LogDebug("Saved {State} {Entity} x{Count}", group.Key.Key, group.Key.Name, group.Count());
                // A new user may be an approver the absence workflow waits for (Absents.EventHandler resolves it).
                foreach (var user in changes.Where(c => c.Key == EntityState.Added).Select(c => c.Value).OfType<Jalbeno.Data.Models.User>())
                    await AbsenceDbSubject.publish(new UserCreated(UserId.NewUserId(user.UserId)));
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    private async Task SendAbsenceMailsAsync(CancellationToken stoppingToken)
    {
        try
        {
            // Not before MigrateDbService has made the tables.
            var started = new TaskCompletionSource();
            using (_lifetime.ApplicationStarted.Register(() => started.TrySetResult()))
                await started.Task.WaitAsync(stoppingToken);
            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    using var scope = _scopeFactory.CreateScope();
                    var services = scope.ServiceProvider;
                    await SendPendingMailsAsync(services.GetRequiredService<AbsentApprovalWorkflowDb>(),
                        services.GetRequiredService<JalbenoContext>(), services.GetRequiredService<MailingService>(),
                        () => services.GetRequiredService<AppServerCoreSettingsService>().GetBaseUrlOrNull(), _logger, stoppingToken);
                }
                catch (Exception e) when (e is not OperationCanceledException)
                {
                    _logger.LogError(e, "Reading the absence outbox failed");
                }
                await Task.Delay(PollInterval, stoppingToken);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>
    /// Sends each queued mail of the Outbox table that has no result yet to the addresses of its recipients
    /// (users and persons by their primary e-mail), with $$BaseUrl$$ replaced by Web/BaseUrl, and stores
    /// the result (sent or failed) with the time, so that each row is sent once; a failed row waits for a retry.
    /// </summary>
    public static async Task SendPendingMailsAsync(AbsentApprovalWorkflowDb db, JalbenoContext ctx, MailingService mailing,
        Func<string?> getBaseUrl, ILogger logger, CancellationToken cancellationToken = default)
    {
        var items = await db.OutboxItems.Where(x => x.Result == null).OrderBy(x => x.OutboxId).ToListAsync(cancellationToken);
        foreach (var item in items)
        {
            if (item.Data is not SideEffect.SendEmail send)
                continue;
            FSharpResult<string, string> result;
            try
            {
                var email = send.Item;
                var to = string.Join(";", await GetAddressesAsync(ctx, email.To, cancellationToken));
                if (Email.ContainsBaseUrlPlaceholder(email))
                    email = Email.ReplaceBaseUrl(email, getBaseUrl()?.TrimEnd('/') ?? throw new InvalidOperationException("Web/BaseUrl is not set"));
                await mailing.SendEmail(to, email.Subject, email.Body);
                result = FSharpResult<string, string>.NewOk(to);
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                logger.LogWarning("Outbox item {OutboxId} not sent: {Message}", item.OutboxId, e.Message);
                result = FSharpResult<string, string>.NewError(e.Message);
            }
            item.Result = FSharpOption<Tuple<FSharpResult<string, string>, DateTimeOffset>>.Some(Tuple.Create(result, DateTimeOffset.Now));
            await db.SaveChangesAsync(cancellationToken);
        }
    }

    private static async Task<List<string>> GetAddressesAsync(JalbenoContext ctx, IEnumerable<Recipient> recipients, CancellationToken cancellationToken)
    {
        var addresses = new List<string>();
        foreach (var recipient in recipients)
        {
            (string? Address, int? PersonId, string Name) found = recipient switch
            {
                Recipient.Email email => (email.Item, null, email.Item),
                Recipient.PersonId person => (null, person.Item.Item, $"person {person.Item.Item}"),
                Recipient.UserId user => (null, await ctx.Users.Where(u => u.UserId == user.Item.Item).Select(u => u.PersonId).SingleOrDefaultAsync(cancellationToken), $"user {user.Item.Item}"),
                _ => throw new NotSupportedException(recipient.GetType().Name),
            };
            // The mail goes out for the system, not for a signed-in user: contact data permissions don't apply.
            var address = found.PersonId is not { } personId ? found.Address : (await ctx.Persons.IgnoreQueryFilters().AsNoTracking()
                .Include(p => p.PersonContactData).ThenInclude(c => c.CommunicationType)
                .SingleOrDefaultAsync(p => p.PersonId == personId, cancellationToken))?.GetPrimaryEmail()?.DataValue;
            addresses.Add(string.IsNullOrWhiteSpace(address) ? throw new InvalidOperationException($"No e-mail address for {found.Name}") : address);
        }
        return addresses;
    }
}
