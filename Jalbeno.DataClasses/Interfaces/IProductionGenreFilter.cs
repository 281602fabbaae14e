using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>Filter settings by production, production set or genres.</summary>
    public interface IProductionGenreFilter
    {
        ts_DataProduction Production { get; set; }
        ts_DataProductionSet ProductionSet { get; set; }
        IEnumerable<ts_DataGenre> Genres { get; set; }
        /// <summary>The text shown for the chosen genres.</summary>
        string GenreCaption { get; set; }
    }
}
