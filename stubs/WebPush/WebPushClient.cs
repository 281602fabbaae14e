// Stand-in for WebPush.WebPushClient (the web-push library, not served). No push service is reached: a message sent
// is recorded for the subscription's endpoint, and a subscription without an endpoint fails as unreachable (404).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace WebPush
{
    public class WebPushClient : IDisposable
    {
        private static readonly ConcurrentDictionary<string, ConcurrentQueue<string>> Sent = new ConcurrentDictionary<string, ConcurrentQueue<string>>();

        public Task SendNotificationAsync(PushSubscription subscription, string payload = null, VapidDetails vapidDetails = null, CancellationToken cancellationToken = default)
        {
            if (subscription == null) throw new ArgumentNullException(nameof(subscription));
            if (string.IsNullOrWhiteSpace(subscription.Endpoint))
                throw new WebPushException("The subscription has no endpoint.", HttpStatusCode.NotFound, subscription);
            Sent.GetOrAdd(subscription.Endpoint, _ => new ConcurrentQueue<string>()).Enqueue(payload ?? string.Empty);
            return Task.CompletedTask;
        }

        /// <summary>The messages sent to an endpoint since the process started, oldest first.</summary>
        public static IReadOnlyList<string> GetSentMessages(string endpoint) =>
            endpoint != null && Sent.TryGetValue(endpoint, out var messages) ? messages.ToList() : new List<string>();

        public void Dispose() { }
    }
}
