/*
 * Publishes any item into the shared EntityConfigHelpers outbox channel by awaiting a write on its
 * writer.
 */
using System.Threading.Channels;
using System.Threading.Tasks;
using AbsenceApprovalHelpers;

namespace Absents.Db
{
    public static class AbsenceDbSubject
    {
        internal static Channel<object> channel => EntityConfigHelpers.Outbox;
        public static async Task publish<T>(T item)
        {
            await channel.Writer.WriteAsync(item);
        }
    }
}
