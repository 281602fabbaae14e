#region

using Jalbeno.Framework.Csv;

#endregion

namespace Jalbeno.Export.Csv
{
	/// <summary>
	/// Specifies an export format.
	/// </summary>
	/// <remarks>Inherits from <see cref="IExportFileFormat" />.</remarks>
	public interface ICsvExportFileFormat : IExportFileFormat
	{
		/// <summary>
		/// Determines whether the export format uses a byte order mark or not.
		/// </summary>
		bool UseByteOrderMark { get; }
	}
}
