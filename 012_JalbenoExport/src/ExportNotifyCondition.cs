/*
 * Export outcomes, with names fixed by XmlEnum and converted through LocalizedEnumConverter.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jalbeno.Export
{
	[TypeConverter(typeof(LocalizedEnumConverter))]
	[XmlRoot("ExportNotifyCondition")]
	public enum ExportNotifyCondition
	{
		[XmlEnum("ExportDone")]
		ExportDone,
		[XmlEnum("ExportFailed")]
		ExportFailed
	}
}
