/*
 * Flattens basic cast groups into rows of basiccasts.csv, one row per role and group position with
 * up to four person ids side by side. InitializeFunctions reads each column from a
 * BasicCastsByRoleGroupPosition. Several of those values come from methods on it rather than plain
 * properties: the person at a slot, the latest modification date and the latest modifying user.
 * GetMetaData declares the same nine columns in the same order. Each id column is linked to its
 * own csv file, and all four person columns point at the single PersonId column of persons.csv.
 */
using System;
using System.Globalization;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10;

/// <summary>
///     Converts <see cref="BasicCastsByRoleGroupPosition" /> to csv lines.
/// </summary>
public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>, ICsvMetaDataProvider
{
    #region public constants

    /// <summary>
    ///     Stores the filename for the basiccasts.csv
    /// </summary>
    public const string FileName = "basiccasts.csv";

    #endregion

    #region overrides CsvDataBuilder

    /// <inheritdoc />
    protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
    {
        // The four person columns call GetPersonIdOrDefault with zero-based slots 0 to 3, so
        // PersonId1 is slot 0 and PersonId4 is slot 3. A fifth person would need a new slot here
        // and a matching column in GetMetaData. SeasonId is written as 0 when Season is null,
        // while RoleId reads Role.RoleId directly. Sort is the group position. The modification
        // date and user come from GetLastModified and GetLastUserModified.
        return new[]
        {
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("RoleId",
                data => data.Role.RoleId),
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId1",
                data => data.GetPersonIdOrDefault(0)),
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId2",
                data => data.GetPersonIdOrDefault(1)),
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId3",
                data => data.GetPersonIdOrDefault(2)),
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId4",
                data => data.GetPersonIdOrDefault(3)),
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("SeasonId",
                data => data.Season == null ? 0 : data.Season.SeasonId),
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("Sort",
                data => data.GroupPosition),
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedOn",
                data => ExportHelper.GetInvariantLongDate(data.GetLastModified())),
            new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedBy",
                data => ExportHelper.GetUserName(data.GetLastUserModified()))
        };
    }

    /// <inheritdoc />
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // The file caption is localized from the ts_DataBasicCast_C type, not from the row type
        // BasicCastsByRoleGroupPosition.
        return new CsvFile
        {
            Name = FileName,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBasicCast_C), cultures),
            Columns = new[]
            {
                new CsvColumn
                {
                    // The caption comes from the Role property, although the value written is
                    // Role.RoleId.
                    Name = "RoleId",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Role,
                            cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // Links each RoleId to the RoleId column of roles.csv.
                            CsvFile = "roles.csv",
                            Column = "RoleId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "PersonId1",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person1,
                            cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // The target column is PersonId, not PersonId1, so the csv column name
                            // and the related column name differ. The caption comes from Person1,
                            // while the value comes from slot 0 of GetPersonIdOrDefault.
                            CsvFile = "persons.csv",
                            Column = "PersonId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "PersonId2",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person2,
                            cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // Slot 1 of GetPersonIdOrDefault, linked to persons.csv in the same
                            // way as PersonId1.
                            CsvFile = "persons.csv",
                            Column = "PersonId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "PersonId3",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person3,
                            cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // Slot 2, with the same persons.csv link.
                            CsvFile = "persons.csv",
                            Column = "PersonId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "PersonId4",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person4,
                            cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // Slot 3, the last person slot, with the same persons.csv link.
                            CsvFile = "persons.csv",
                            Column = "PersonId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "SeasonId",
                    DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Season,
                            cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // Links SeasonId to seasons.csv. Rows whose Season is null carry 0
                            // here. The Sort column that follows is a plain int with no relation.
                            CsvFile = "seasons.csv",
                            Column = "SeasonId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "Sort",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(
                        a => a.GroupPosition,
                        cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures)
            }
        };
    }

    #endregion
}
