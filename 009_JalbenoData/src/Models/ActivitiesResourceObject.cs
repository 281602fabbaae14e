/*
 * Links one resource object to one activity, with start and end offsets, an optional charged value
 * and a note; both links are required navigations.
 */
namespace Jalbeno.Data.Models {

    public class ActivitiesResourceObject
    {
        public int ActivitiesResourceObjectsId { get; set; }

        public int ActivityId { get; set; }

        public int ResourceObjectId { get; set; }

        /// <summary>
        /// StartOffset and EndOffset are plain ints, and this class enforces no unit, range or
        /// ordering on them.
        /// </summary>
        public int StartOffset { get; set; }

        public int EndOffset { get; set; }

        public string? Note { get; set; }

        public DateTime Lm { get; set; }

        public int Um { get; set; }

        public DateTime Lc { get; set; }

        public int Uc { get; set; }

        public decimal? ChargedValue { get; set; }

        public virtual Activity Activity { get; set; } = null!;

        public virtual ResourceObject ResourceObject { get; set; } = null!;
    }
}
