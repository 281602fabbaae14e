using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>Filter settings by alternatives (variants) of the activities.</summary>
    public interface IAlternativeFilter
    {
        IEnumerable<ts_DataVariant> Variants { get; set; }
    }
}
