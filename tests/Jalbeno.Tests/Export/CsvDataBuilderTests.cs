/*
 * Checks the CSV data builders of several export versions. The last modified date of a production
 * set item must come out as an invariant year-month-day text even under a German culture. Each
 * builder's metadata must name exactly the columns of its header. A genre's special event flag
 * must be written as the same text in both versions.
 */
using System.Globalization;
using Jalbeno.DataClasses.Dispo;
using Xunit;

namespace Jalbeno.Tests.Export;

/// <summary>The rows and the metadata that the CSV exports' data builders write.</summary>
public class CsvDataBuilderTests
{
    /// <summary>A production set item as loaded, changed last at the given time.</summary>
    private sealed class LoadedProductionSetItem : ts_DataProductionSetItem
    {
        /// <summary>
        /// Set stores the time under the LM column that the builders read the date from.
        /// </summary>
        public LoadedProductionSetItem(DateTime lastModified) => Set("LM", lastModified);
    }

    [Fact]
    public void ProductionSetItemsWriteLastModifiedOnAsTheInvariantDateOfTheOtherFiles()
    {
        var item = new LoadedProductionSetItem(new DateTime(2031, 3, 5, 14, 30, 0));
        var culture = CultureInfo.CurrentCulture;
        // German culture writes dates day first with dots, so any culture-dependent formatting
        // would not give 2031-03-05; the previous culture is restored in the finally block.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("2031-03-05", new Jalbeno.Export.Csv2_0.ProductionSetItemDataBuilder().GetData(item).Last());
            Assert.Equal("2031-03-05", new Jalbeno.Export.Csv2_1.ProductionSetItemDataBuilder().GetData(item).Last());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TheMetadataDescribesTheColumnsTheActivityAndPersonRowsHold()
    {
        // Both lists of names are sorted before comparing, so only which names appear counts and
        // not their order.
        void Same<T>(Jalbeno.Core.Export.CsvDataBuilder<T> builder) =>
            Assert.Equal(builder.GetHeader().Order(),
                ((Jalbeno.Export.Csv.ICsvMetaDataProvider)builder).GetMetaData(CultureInfo.InvariantCulture).Columns.Select(c => c.Name).Order());

        Same(new Jalbeno.Export.Csv2_0.ActivityDataBuilder());
        Same(new Jalbeno.Export.Csv2_2.ActivityDataBuilder(false));
        Same(new Jalbeno.Export.Csv2_0.PersonDataBuilder());
        Same(new Jalbeno.Export.Csv2_1.PersonDataBuilder());
    }

    [Fact]
    public void GenresWriteIsSpecialAsTheFlagTextOfTheOtherFiles()
    {
        var genre = new ts_DataGenre { IsSpezialEvent = true };
        // Index 3 is the fourth value the builder writes, the one that holds IsSpezialEvent.
        Assert.Equal("1", new Jalbeno.Export.Csv1_0.GenreDataBuilder().GetData(genre).ElementAt(3));
        Assert.Equal("1", new Jalbeno.Export.Csv1_1.GenreDataBuilder().GetData(genre).ElementAt(3));
    }
}
