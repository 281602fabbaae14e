using Jalbeno.Data;

namespace Jalbeno.AppServer.Helper;

/// <summary>
/// Reads the change lists that the contexts publish after each save (JalbenoContextChannel), so that
/// they don't pile up in the unbounded channel, and logs what was changed.
/// </summary>
public class OutboxService : BackgroundService
{
    private readonly ILogger<OutboxService> _logger;

    public OutboxService(ILogger<OutboxService> logger)
    {
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        try
        {
            await foreach (var changes in JalbenoContextChannel.GetChannelReader.ReadAllAsync(stoppingToken))
            {
                foreach (var group in changes.GroupBy(c => (c.Key, c.Value.GetType().Name)))
                    _logger.LogDebug("Saved {State} {Entity} x{Count}", group.Key.Key, group.Key.Name, group.Count());
            }
        }
        catch (OperationCanceledException)
        {
        }
    }
}
