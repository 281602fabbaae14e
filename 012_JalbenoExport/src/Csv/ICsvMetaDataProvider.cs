using System.Globalization;

namespace Jalbeno.Export.Csv
{
	/// <summary>
	/// This interface must be implemented by an export provider to enable the export provider to generate a CSV file with meta data.
	/// </summary>
	public interface ICsvMetaDataProvider
	{
		/// <summary>
		/// Gets the meta data description for an export provider.
		/// </summary>
		Framework.Csv.MetaData.CsvFile GetMetaData(params CultureInfo[] cultures);
	}
}
