/*
 * Time steps whose integer values match the minute count in each member's name, so a cast to int
 * yields 10, 15, 30 or 60.
 */
namespace Jalbeno.Dispo.Activities
{
	using Framework.Localization;

	using System.Xml.Serialization;

	[System.ComponentModel.TypeConverter(typeof(LocalizedEnumConverter))]
	public enum TimeInterval
	{
		[XmlEnum("TenMinutes")]
		TenMinutes = 10,
		[XmlEnum("FifteenMinutes")]
		FifteenMinutes = 15,
		[XmlEnum("ThirtyMinutes")]
		ThirtyMinutes = 30,
		[XmlEnum("SixtyMinutes")]
		SixtyMinutes = 60
	}
}
