/*
 * Sets the XML names for section types, so XmlSerializer writes Performance, Rehearsal or Soli
 * instead of the member names.
 */
using System.Xml.Serialization;

namespace Jalbeno.Dispo.Plan.DailySchedule.Models
{
    public enum DailyScheduleSectionType
    {
        [XmlEnum("Performance")]
        PerformanceSection,
        [XmlEnum("Rehearsal")]
        RehearsalSection,
        [XmlEnum("Soli")]
        SoliSection
    }
}
