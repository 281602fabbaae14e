// ReSharper disable PartialTypeWithSinglePart
namespace Jalbeno.Dispo.Plan
{
	/// <summary>
	/// Section kinds of a daily schedule.
	/// </summary>
	public enum DailyScheduleSectionType
	{
		/// <summary>
		/// XML names drop the "Section" suffix, so renaming a member does not change serialized
		/// files.
		/// </summary>
		[System.Xml.Serialization.XmlEnum("Performance")]
		PerformanceSection = 0,
		[System.Xml.Serialization.XmlEnum("Rehearsal")]
		RehearsalSection = 1,
		[System.Xml.Serialization.XmlEnum("Soli")]
		SoliSection = 2
	}
}
