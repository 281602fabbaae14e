/*
 * Holds one process-wide unbounded channel of batches of entity state and entity pairs; every
 * caller gets the same reader and writer, and writes never wait for capacity.
 */
using System.Threading.Channels;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.Data;

public static class JalbenoContextChannel
{
    static Channel<List<KeyValuePair<EntityState, object>>> channel =
        Channel.CreateUnbounded<List<KeyValuePair<EntityState, object>>>();

    public static ChannelReader<List<KeyValuePair<EntityState, object>>> GetChannelReader => channel.Reader;

    public static ChannelWriter<List<KeyValuePair<EntityState, object>>> GetChannelWriter => channel.Writer;
}
