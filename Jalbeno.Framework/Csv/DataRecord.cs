using System.Collections.ObjectModel;

namespace Jalbeno.Framework.Csv
{
    /// <summary>The values of one record of a CSV file.</summary>
    public class DataRecord : ReadOnlyCollection<string>
    {
        public DataRecord(string[] values) : base(values)
        {
        }
    }
}
