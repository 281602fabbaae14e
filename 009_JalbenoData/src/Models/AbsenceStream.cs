/*
 * Groups absence events into a stream with its own version, created and modified offsets and byte
 * type; AbsenceEvents lists the events whose StreamId points here.
 */
namespace Jalbeno.Data.Models {

    public class AbsenceStream
    {
        public int StreamId { get; set; }

        public int Version { get; set; }

        public DateTimeOffset Created { get; set; }

        public DateTimeOffset Modified { get; set; }

        public DateTime Lc { get; set; }

        public DateTime Lm { get; set; }

        public byte Type { get; set; }

        public int? Uc { get; set; }

        public int? Um { get; set; }

        public virtual ICollection<AbsenceEvent> AbsenceEvents { get; set; } = [];
    }
}
