/*
 * Turns each ts_DataProductionInSeason record into a CSV row and describes those same columns as
 * metadata for seasonproductions.csv. InitializeFunctions overrides the CsvDataBuilder hook with
 * one (column name, value reader) pair per column. GetMetaData declares the same four columns in
 * the same order, with types, localized names and relations. The two lists are written by hand, so
 * renaming, adding or reordering a column on one side and not the other leaves the rows and their
 * description out of step.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10;

public class SeasonProductionDataBuilder: CsvDataBuilder<ts_DataProductionInSeason>, ICsvMetaDataProvider
{
    #region Properties

    /// <summary>
    /// Public constant, used as the CsvFile.Name in GetMetaData and reachable from other classes
    /// without repeating the literal.
    /// </summary>
    public const string FileName = "seasonproductions.csv";

    #endregion

    #region Methods
        
    /// <summary>
    /// Each tuple pairs a column name with a lambda that reads that column's value from one record.
    /// Dates pass through GetInvariantLongDate and users through GetUserName, so the row holds
    /// formatted values rather than the raw fields. There is no separate identity column here: a
    /// row holds only the season id, the production id and the modification data.
    /// </summary>
    protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataProductionInSeason, object>>[]
               {
                   new Tuple<string, Func<ts_DataProductionInSeason, object>>("SeasonId", data => data.SeasonId),
                   new Tuple<string, Func<ts_DataProductionInSeason, object>>("ProductionId", data => data.ProductionId),
                   new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                   new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
               };
    }

    #endregion

    #region ICsvMetaDataProvider Members

    /// <summary>
    /// The cultures array is params, so a call with no arguments passes an empty array to every
    /// ExportHelper call below.
    /// </summary>
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        return new CsvFile
               {
                   Name = FileName,
                   LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(ps => ps.ProductionInSeasonId, cultures),
                   Columns = new[]
                                       {
                                           new CsvColumn
                                           {
                                               // Both id columns carry a CsvRelation naming another
                                               // file and its column. For example, SeasonId 7 here
                                               // points at the SeasonId column of seasons.csv.
                                               Name = "SeasonId",
                                               DataType = CsvDataType.Int,
                                               LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(a => a.SeasonId, cultures),
                       Relations = new CsvRelation[]
                                       {
                                           new CsvRelation
                                           {
                                               CsvFile = "seasons.csv",
                                               Column = "SeasonId"
                                           }
                                   }
                                           },
                                           new CsvColumn
                                           {
                                               Name = "ProductionId",
                                               DataType = CsvDataType.Int,
                                               LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionInSeason>(a => a.ProductionId, cultures),
                       Relations = new CsvRelation[]
                                       {
                                           new CsvRelation
                                           {
                                               // Target file given as a literal string, so it must
                                               // match the name that productions.csv is exported
                                               // under.
                                               CsvFile = "productions.csv",
                                               Column = "ProductionId"
                                           }
                                   }
                                           },
                                           ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                           ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                                       }
               };
    }

    #endregion
}
