/*
 * Exports basic casting, grouped by role and group position, to basiccasts.csv and publishes
 * matching column metadata. Each record yields one row holding the role, four person slots, the
 * season, a sort position and last-modified data. GetMetaData lists the same nine columns in the
 * same order and links the ID columns to the roles, persons and seasons files.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9
{
	public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>, ICsvMetaDataProvider
	{
		public const string FileName = "basiccasts.csv";

		protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions() => new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] {
			new ("RoleId", data => data.Role.RoleId),
			new ("PersonId1", data => data.GetPersonIdOrDefault(0)),
			new ("PersonId2", data => data.GetPersonIdOrDefault(1)),
			new ("PersonId3", data => data.GetPersonIdOrDefault(2)),
			new ("PersonId4", data => data.GetPersonIdOrDefault(3)),
			new ("SeasonId", data => data.Season == null ? 0 : data.Season.SeasonId),
			new ("Sort", data => data.GroupPosition),
			new ("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.GetLastModified())),
			new ("LastModifiedBy", data => ExportHelper.GetUserName(data.GetLastUserModified()))
		};

		public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures) => new CsvFile {
			Name = FileName,
			LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBasicCast_C), cultures),
			Columns = [
				new CsvColumn { Name = "RoleId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((BasicCastsByRoleGroupPosition a) => a.Role, cultures), Relations = [new CsvRelation { CsvFile = "roles.csv", Column = "RoleId" }] },
				new CsvColumn { Name = "PersonId1", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((BasicCastsByRoleGroupPosition a) => a.Person1, cultures), Relations = [new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" }] },
				new CsvColumn { Name = "PersonId2", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((BasicCastsByRoleGroupPosition a) => a.Person2, cultures), Relations = [new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" }] },
				new CsvColumn { Name = "PersonId3", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((BasicCastsByRoleGroupPosition a) => a.Person3, cultures), Relations = [new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" }] },
				new CsvColumn { Name = "PersonId4", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((BasicCastsByRoleGroupPosition a) => a.Person4, cultures), Relations = [new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" }] },
				new CsvColumn { Name = "SeasonId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((BasicCastsByRoleGroupPosition a) => a.Season, cultures), Relations = [new CsvRelation { CsvFile = "seasons.csv", Column = "SeasonId" }] },
				new CsvColumn { Name = "Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((BasicCastsByRoleGroupPosition a) => a.GroupPosition, cultures) },
				ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
				ExportHelper.CreateLastModifiedByCsvColumn(cultures)
			]
		};
	}
}
