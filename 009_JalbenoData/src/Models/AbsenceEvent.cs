/*
 * Stores one event in an absence stream: a long key, a Guid, a version and timestamp, a byte type
 * code, and free-text data and header strings.
 */
namespace Jalbeno.Data.Models {

    public class AbsenceEvent
    {
        public long EventId { get; set; }

        public Guid Uuid { get; set; }

        public int Version { get; set; }

        public DateTimeOffset Timestamp { get; set; }

        public DateTime Lc { get; set; }

        public DateTime Lm { get; set; }

        public byte Type { get; set; }

        public int? Uc { get; set; }

        public int? Um { get; set; }

        public string? Data { get; set; }

        public string? Header { get; set; }

        /// <summary>
        /// StreamId is nullable, so an event may have no stream, and Stream then stays null.
        /// </summary>
        public int? StreamId { get; set; }

        public virtual AbsenceStream? Stream { get; set; }
    }
}
