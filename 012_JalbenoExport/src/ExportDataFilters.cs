/*
 * Data filter bit flags whose values are distinct powers of two, so Tour | Persons is 0x3.
 */
using System;

namespace Jalbeno.Export
{
	[Flags]
	public enum ExportDataFilters
	{
		None = 0x0,
		Tour = 0x1,
		Persons = 0x2,
		ProductionAttachments = 0x4,
		ProductionFieldTypes = 0x8,
		TimeFlowFieldTypes = 0x10,
		Bjb = 0x20
	}
}
