/*
 * Exports seating groups as seatinggroups.csv, with one row per group holding its id, name, owning
 * seating plan, ordering number and last-modified time. InitializeFunctions supplies the named
 * value readers in that order, and GetMetaData describes the same five columns, tying
 * SeatingPlanId to seatingplans.csv. Both methods have to be changed together when a column is
 * added or renamed.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2;

public class SeatingGroupsDataBuilder : CsvDataBuilder<ts_DataSeatGroup>, ICsvMetaDataProvider
{
	public const string FileName = "seatinggroups.csv";

	/// <summary>
	/// Equals the Name of the first column in GetMetaData, which is written there as a separate
	/// literal.
	/// </summary>
	public const string IdentityColumnName = "SeatingGroupId";

	protected override Tuple<string, Func<ts_DataSeatGroup, object>>[] InitializeFunctions()
	{
		// Only Name passes through ConvertLineBreaks; the ids and OrderNo are handed on without
		// conversion.
		return new Tuple<string, Func<ts_DataSeatGroup, object>>[5]
		{
			new Tuple<string, Func<ts_DataSeatGroup, object>>(IdentityColumnName, (ts_DataSeatGroup data) => data.SeatingGroupId),
			new Tuple<string, Func<ts_DataSeatGroup, object>>("Name", (ts_DataSeatGroup data) => ExportHelper.ConvertLineBreaks(data.Name)),
			new Tuple<string, Func<ts_DataSeatGroup, object>>("SeatingPlanId", (ts_DataSeatGroup data) => data.SeatingPlanId),
			new Tuple<string, Func<ts_DataSeatGroup, object>>("OrderNo", (ts_DataSeatGroup data) => data.OrderNo),
			new Tuple<string, Func<ts_DataSeatGroup, object>>("LastModifiedOn", (ts_DataSeatGroup data) => ExportHelper.GetInvariantLongDateTime(data.LastModified))
		};
	}

	public CsvFile GetMetaData(params CultureInfo[] cultures)
	{
		return new CsvFile
		{
			Name = "seatinggroups.csv",
			DisplayFormat = "Name",
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatGroup_C), cultures),
			Columns = new CsvColumn[5]
			{
				new CsvColumn
				{
					Name = "SeatingGroupId",
					DataType = CsvDataType.Int
				},
				new CsvColumn
				{
					Name = "Name",
					DataType = CsvDataType.String,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSeatGroup, object>>)((ts_DataSeatGroup a) => a.Name), cultures)
				},
				new CsvColumn
				{
					Name = "SeatingPlanId",
					DataType = CsvDataType.Int,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSeatGroup, object>>)((ts_DataSeatGroup a) => a.SeatingPlanId), cultures),
					Relations = new CsvRelation[1]
					{
						new CsvRelation
						{
							// Points each group at its seating plan through that file's
							// SeatingPlanId column.
							CsvFile = "seatingplans.csv",
							Column = "SeatingPlanId"
						}
					}
				},
				new CsvColumn
				{
					Name = "OrderNo",
					DataType = CsvDataType.Int,
					LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((System.Linq.Expressions.Expression<Func<ts_DataSeatGroup, object>>)((ts_DataSeatGroup a) => a.OrderNo), cultures)
				},
				ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
			}
		};
	}
}
