/*
 * Sends nothing: SendEmail logs the recipient, subject and full body at information level. It
 * returns an already completed task, so callers await it as usual.
 */
using Jalbeno.Data;
using Microsoft.Extensions.Logging;

namespace Jalbeno.Mailing
{
    public class NoOpMailingService : MailingService
    {
        private readonly ILogger<NoOpMailingService> logger;

        public NoOpMailingService(JalbenoContext ctx, ILogger<NoOpMailingService> logger) : base(ctx)
        {
            this.logger = logger;
        }

        public override Task SendEmail(string to, string subject, string body)
        {
            logger.LogInformation("==== Simulate Sending email ====\n\tTo: {to}\n\tSubject: {subject}\n\tBody: {body}",
                to, subject, body);
            return Task.CompletedTask;
        }
    }
}
