/*
 * Activity list filter whose XML names equal the member names.
 */
namespace Jalbeno.Dispo.Productions
{
	using System.Xml.Serialization;

	using Framework.Localization;

	[System.ComponentModel.TypeConverter(typeof(LocalizedEnumConverter))]
	public enum ActivityListFilter
	{
		[XmlEnum("Perf")]
		Perf = 1,
		/// <summary>
		/// All has value 0, so a default or unset field means All, even though it is declared after
		/// Perf.
		/// </summary>
		[XmlEnum("All")]
		All = 0,
		[XmlEnum("EndRehearsal")]
		EndRehearsal = 2,
		[XmlEnum("PerfAndRehe")]
		PerfAndRehe = 3
	}
}
