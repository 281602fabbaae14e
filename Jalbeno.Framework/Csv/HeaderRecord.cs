using System.Collections.ObjectModel;

namespace Jalbeno.Framework.Csv
{
    /// <summary>The column names read from the first line of a CSV file.</summary>
    public class HeaderRecord : ReadOnlyCollection<string>
    {
        public HeaderRecord(string[] values) : base(values)
        {
        }
    }
}
