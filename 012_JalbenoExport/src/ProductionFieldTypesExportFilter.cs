/*
 * Two production field choices, converted through LocalizedEnumConverter.
 */
using System.ComponentModel;

namespace Jalbeno.Export
{
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum ProductionFieldTypesExportFilter
	{
		AllFields,
		FieldsFlaggedForExport
	}
}
