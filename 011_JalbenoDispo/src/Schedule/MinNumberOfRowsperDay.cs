/*
 * Minimum rows per day, where Automatic is -1 and the other members equal their row counts.
 */
namespace Jalbeno.Dispo.Schedule
{
	using Framework.Localization;

	using System.Xml.Serialization;

	[System.ComponentModel.TypeConverter(typeof(LocalizedEnumConverter))]
	public enum MinNumberOfRowsperDay
	{
		[XmlEnum("Automatic")]
		Automatic = -1,
		[XmlEnum("Zero")]
		Zero = 0,
		[XmlEnum("One")]
		One = 1,
		[XmlEnum("Two")]
		Two = 2
	}
}
